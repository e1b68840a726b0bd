using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;


namespace update.Crypto
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string EncryptXmlInput
		{
			get
			{
				return (string)this["EncryptXmlInput"];
			}
			set
			{
				this["EncryptXmlInput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string EncryptXmlOutput
		{
			get
			{
				return (string)this["EncryptXmlOutput"];
			}
			set
			{
				this["EncryptXmlOutput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string EncryptXmlKeyName
		{
			get
			{
				return (string)this["EncryptXmlKeyName"];
			}
			set
			{
				this["EncryptXmlKeyName"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string DecryptXmlInput
		{
			get
			{
				return (string)this["DecryptXmlInput"];
			}
			set
			{
				this["DecryptXmlInput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string DecryptXmlOutput
		{
			get
			{
				return (string)this["DecryptXmlOutput"];
			}
			set
			{
				this["DecryptXmlOutput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string DecryptFilesInput
		{
			get
			{
				return (string)this["DecryptFilesInput"];
			}
			set
			{
				this["DecryptFilesInput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string DecryptFilesOutput
		{
			get
			{
				return (string)this["DecryptFilesOutput"];
			}
			set
			{
				this["DecryptFilesOutput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string DecryptFilesLog
		{
			get
			{
				return (string)this["DecryptFilesLog"];
			}
			set
			{
				this["DecryptFilesLog"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool DecryptFilesDeleteInput
		{
			get
			{
				return (bool)this["DecryptFilesDeleteInput"];
			}
			set
			{
				this["DecryptFilesDeleteInput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool DecryptFilesCreateLog
		{
			get
			{
				return (bool)this["DecryptFilesCreateLog"];
			}
			set
			{
				this["DecryptFilesCreateLog"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string EncryptFilesInput
		{
			get
			{
				return (string)this["EncryptFilesInput"];
			}
			set
			{
				this["EncryptFilesInput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string EncryptFilesOutput
		{
			get
			{
				return (string)this["EncryptFilesOutput"];
			}
			set
			{
				this["EncryptFilesOutput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string EncryptFilesLog
		{
			get
			{
				return (string)this["EncryptFilesLog"];
			}
			set
			{
				this["EncryptFilesLog"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool EncryptFilesDeleteInput
		{
			get
			{
				return (bool)this["EncryptFilesDeleteInput"];
			}
			set
			{
				this["EncryptFilesDeleteInput"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool EncryptFilesCreateLog
		{
			get
			{
				return (bool)this["EncryptFilesCreateLog"];
			}
			set
			{
				this["EncryptFilesCreateLog"] = value;
			}
		}
	}
}
