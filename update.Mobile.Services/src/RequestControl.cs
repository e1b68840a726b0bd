/*
 * Tracks the last successfully processed request number and the record ids it produced, in a
 * control record laid out by an Edit field control named in the System.RequestControl setting.
 * CreateRequestControl creates that record and builds a key of the form fieldControlName:recordId;
 * the constructor parses such a key back and finds fields by their Function.
 * CheckDuplicateRequestNumber compares an incoming number with the stored one.
 * SaveSuccessfulRequest stores a new number and its ';'-joined id list, and
 * RecordIdListFromRequestNumber reads the list back. When ParentKey and ChildNumber fields exist,
 * lists longer than the field length spill into child records.
 */
namespace update.Mobile.Services
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	using update.Configuration.Contracts;
	using update.Crm.BusinessObjects;
	using update.Crm.Configuration;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.Filters;
	using update.Crm.Extensions;
	using update.Crm.Filters;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Schema;
	using update.Crm.Contracts.Collections;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib;
	using update.Lib.Logging;
	using Filter = update.Crm.Filters.Filter;
	
	
	public class RequestControl
	{
		private readonly ICrmBaseSession _session;
		private readonly FieldControl _fieldControl;
		private readonly FieldInfo _indexField;
		private readonly FieldInfo _matchField;
		private readonly FieldInfo _parentKeyField;
		private readonly FieldInfo _childNumberField;

		/// <summary>
		/// Returns null rather than throwing when the setting is empty, when the field control has
		/// no panels, or when creating the record fails or gives it no id.
		/// </summary>
		public static RequestControl CreateRequestControl(ICrmBaseSession session, IConfigurationSession configurationSession)
		{
			string fieldControlName = configurationSession.Configuration["System.RequestControl"];
			if(string.IsNullOrEmpty(fieldControlName))
			{
				return null;
			}
			FieldControl rcFieldControl = FieldGroupTools.TryGetFieldControl(configurationSession, FieldControlType.Edit, new string[] { fieldControlName });
			if(rcFieldControl == null || rcFieldControl.Panels == null || rcFieldControl.Panels.Length == 0)
			{
				return null;
			}

			IBusinessObject bo = new BusinessObject(session.Services, rcFieldControl.InfoAreaId);
			// Only fields in the first panel are used; fields with the RepId and LoginName
			// functions are filled from the session user before the record is created.
			foreach(FieldInfo info in rcFieldControl.Panels[0].Fields)
			{
				if(info.Function == "RepId")
				{
					bo.Set(info.FieldId, session.User.RepId);
				}
				if(info.Function == "LoginName")
				{
					bo.Set(info.FieldId, session.User.LoginName);
				}
			}
			try
			{
				bo.New();
			}
			catch(Exception)
			{
				return null;
			}

			string guid = bo.RecordId.ToString();
			if(string.IsNullOrEmpty(guid))
			{
				return null;
			}
			return new RequestControl(fieldControlName + ":" + guid, session, configurationSession);
		}

		public static bool NeedsRequestControl(IWebConfigurationValueService configuration)
		{
			return !string.IsNullOrEmpty(configuration["System.RequestControl"]);
		}

		public string RequestControlSystem { get; protected set; }
		public string RequestControlKey { get; protected set; }
		public string RequestControlRecordId { get; protected set; }

		public bool IsValid { get; protected set; }

		public RequestControl(string requestControlKey, ICrmBaseSession context, IConfigurationSession config)
		{
			this.RequestControlKey = requestControlKey;
			// Exactly one ':' is allowed, so a key such as "RC:abc" splits into system "RC" and
			// record id "abc"; any other count throws.
			string[] parts = requestControlKey.Split(':');
			if(parts.Length != 2)
			{
				throw new NotSupportedException("invalid requestControl key");
			}
			this.RequestControlSystem = parts[0];
			this.RequestControlRecordId = parts[1];

			this._session = context;
			this._fieldControl = FieldGroupTools.TryGetFieldControl(config, FieldControlType.Edit, new string[] {this.RequestControlSystem});
			if(this._fieldControl == null || this._fieldControl.Panels == null || this._fieldControl.Panels.Length < 1)
			{
				throw new NotSupportedException("invalid field control");
			}
			foreach(FieldInfo fieldInfo in this._fieldControl.Panels[0].Fields)
			{
				if(fieldInfo.Function == "RequestNumber")
				{
					this._indexField = fieldInfo;
				}
				else if(fieldInfo.Function == "RecordIds")
				{
					this._matchField = fieldInfo;
				}
				else if (fieldInfo.Function == "ParentKey")
				{
					this._parentKeyField = fieldInfo;
				}
				else if (fieldInfo.Function == "ChildNumber")
				{
					this._childNumberField = fieldInfo;
				}
			}
			// The RequestNumber and RecordIds fields are required; ParentKey and ChildNumber stay
			// null when absent, which turns off child records.
			if(this._indexField == null || this._matchField == null)
			{
				throw new NotSupportedException("no request number field in field control");
			}
		}

		/// <summary>
		/// Returns true only when the stored number equals requestNumber. IsValid records whether
		/// the control record could be read at all, and a failed read returns false.
		/// </summary>
		public bool CheckDuplicateRequestNumber(int requestNumber)
		{
			IBusinessObject bo = new BusinessObject(this._session.Services, this._fieldControl.InfoAreaId);
			bo.RecordId = RecordId.FromString(this.RequestControlRecordId);
			if(bo.Read(new int[] { this._indexField.FieldId }))
			{
				this.IsValid = true;
				int oldRequestNumber = bo.GetInt32(this._indexField.FieldId, 0);
				return requestNumber == oldRequestNumber;
			}
			this.IsValid = false;
			return false;
		}

		/// <summary>
		/// Concatenates, without a separator, the id chunks held by child records whose parent key
		/// equals key and whose request number matches, in the order the find returns them.
		/// </summary>
		public string StringFromAdditionalRecords(string key, int requestNumber)
		{
			IFilterNode parentKey = Filter.Compare(
				Filter.Field(this._parentKeyField.FieldId),
				ComparisonOperator.Equal,
				Filter.Value(key)
				);
			IFilterNode idx = Filter.Compare(
				Filter.Field(this._indexField.FieldId),
				ComparisonOperator.Equal,
				Filter.Value(requestNumber)
				);
			IFilterNode auxSelect = Filter.And(parentKey, idx);
			IFindCommand searchInfoAreaCommand = this._session.Services.GetInfoAreaService(this._fieldControl.InfoAreaId).CreateCommand<IFindCommand>();
			searchInfoAreaCommand.Select(this._matchField.FieldId);
			searchInfoAreaCommand.Where(auxSelect);
			IFindResultsCollection results = searchInfoAreaCommand.Execute();
			string NewList = string.Empty;
			if(results != null)
			{
				foreach(IBusinessObject bo in results)
				{
					NewList += bo.Get(this._matchField.FieldId);
				}
			}
			return NewList;
		}

		/// <summary>
		/// Returns null when the control record cannot be read.
		/// </summary>
		public ICollection<string> RecordIdListFromRequestNumber()
		{
			IBusinessObject bo = new BusinessObject(this._session.Services, this._fieldControl.InfoAreaId);
			bo.RecordId = RecordId.FromString(this.RequestControlRecordId);
			List<int> fieldIds = new List<int>() { this._matchField.FieldId, this._indexField.FieldId };
			if(this._childNumberField != null)
			{
				fieldIds.Add(this._childNumberField.FieldId);
			}
			if(bo.Read(fieldIds))
			{
				string recordIdList = bo.Get(this._matchField.FieldId);
				// Child records are consulted only when the control record's ChildNumber is
				// nonzero, which SaveSuccessfulRequest sets to 1 when it splits a list.
				if(this._parentKeyField != null && this._childNumberField != null && bo.GetInt32(this._childNumberField.FieldId, 0) != 0)
				{
					int cnt = bo.GetInt32(this._indexField.FieldId, 0);
					string auxList = this.StringFromAdditionalRecords(this.RequestControlRecordId, cnt);
					if(!string.IsNullOrEmpty(auxList))
					{
						recordIdList = recordIdList + auxList;
					}
				}
				// Chunks are cut at arbitrary positions, so the ids are split on ';' only after
				// all chunks are joined back together.
				return RequestControl.StringToRecordIdList(recordIdList);
			}
			return null;
		}

		public int PackageLength
		{
			get
			{
				// Returns the schema length of the RecordIds field, or -1 when the schema has no
				// such field.
				int maxStringLength = -1;
				IFieldSchema infoAreaSchema;
				if(this._session.Services.Get<ICrmBaseSession>().DatabaseSchema[this._fieldControl.InfoAreaId].TryGetField(this._matchField.FieldId, out infoAreaSchema))
				{
					maxStringLength = infoAreaSchema.Length;
				}
				return maxStringLength;
			}
		}

		internal IList<IBusinessObject> GetAdditionalBusinessObjectsForRecordId(string requestControlRecordId)
		{
			IFilterNode auxSelect = Filter.Compare(
				Filter.Field(this._parentKeyField.FieldId),
				ComparisonOperator.Equal,
				Filter.Value(requestControlRecordId)
				);
			IFindCommand searchAuxCommand = this._session.Services.GetInfoAreaService(this._fieldControl.InfoAreaId).CreateCommand<IFindCommand>();
			searchAuxCommand.Select();
			searchAuxCommand.Where(auxSelect);
			IFindResultsCollection auxResults = searchAuxCommand.Execute();
			// Returns null, not an empty collection, when no child records exist.
			if(!auxResults.IsEmpty())
			{
				return auxResults;
			}
			return null;
		}

		public static ICollection<string> StringToRecordIdList(string recordId)
		{
			// An empty string yields a list with one empty entry, as String.Split does.
			return new List<string>(recordId.Split(';'));
		}

		public static string RecordIdListToString(IEnumerable<string> list)
		{
			StringBuilder sb = new StringBuilder();
			bool first = true;
			foreach(string s in list)
			{
				if(first)
				{
					first = false;
				}
				else
				{
					sb.Append(";");
				}
				sb.Append(s);
			}
			return sb.ToString();
		}

		public bool SaveSuccessfulRequest(int requestNumber, IEnumerable<string> recordIdList)
		{
			IBusinessObject bo = new BusinessObject(this._session.Services, this._fieldControl.InfoAreaId);
			bo.RecordId = RecordId.FromString(this.RequestControlRecordId);
			// The request number is always written; the matching list is set again below, possibly
			// cut down to a chunk, before the record is updated.
			bo.Set(this._indexField.FieldId, requestNumber.ToString());
			bo.Set(this._matchField.FieldId, RequestControl.RecordIdListToString(recordIdList));

			string theList = RequestControl.RecordIdListToString(recordIdList);
			if(theList == null)
			{
				theList = string.Empty;
			}
			if(this._parentKeyField != null && this._childNumberField != null)
			{
				int maxStringLength = this.PackageLength;
				// Example: with a field length of 10 and a 25-character list, the loop stores
				// characters 0-9 in the control record with ChildNumber 1, then 10-19 and 20-24 in
				// child records numbered 2 and 3.
				if(theList.Length > maxStringLength)
				{
					string newString = theList;
					bool isFirstObject = true;
					IList<IBusinessObject> _auxResults = this.GetAdditionalBusinessObjectsForRecordId(this.RequestControlRecordId);
					int auxIteratorNumber = 0;
					int seqnr = 2;
					while(newString != null)
					{
						string newStringAux;
						if(newString.Length > maxStringLength)
						{
							newStringAux = newString.Substring(0, maxStringLength);
							newString = newString.Substring(maxStringLength);
						}
						else
						{
							newStringAux = newString;
							newString = null;
						}
						if(isFirstObject)
						{
							bo.Set(this._matchField.FieldId, newStringAux);
							bo.Set(this._childNumberField.FieldId, "1");
							bo.Update();
							isFirstObject = false;
						}
						else
						{
							// Child records already found under this parent key are reused in
							// order before new ones are created, and each one gets the current
							// request number.
							if(_auxResults != null &&
								_auxResults.Count > auxIteratorNumber)
							{
								bo = _auxResults[auxIteratorNumber++];
								bo.Set(this._childNumberField.FieldId, seqnr++.ToString());
								bo.Set(this._matchField.FieldId, newStringAux);
								bo.Set(this._indexField.FieldId, requestNumber.ToString());
								bo.Update();
							}
							else
							{
								bo = new BusinessObject(this._session.Services, this._fieldControl.InfoAreaId);
								bo.Set(this._childNumberField.FieldId, seqnr++.ToString());
								bo.Set(this._matchField.FieldId, newStringAux);
								bo.Set(this._indexField.FieldId, requestNumber);
								// New child records are linked to the control record through
								// ParentKey, so StringFromAdditionalRecords and
								// GetAdditionalBusinessObjectsForRecordId can find them.
								bo.Set(this._parentKeyField.FieldId, this.RequestControlRecordId);
								bo.New();
							}
						}
					}
				}
				else
				{
					bo.Set(this._matchField.FieldId, theList);
					bo.Update();
				}
			}
			else
			{
				// Without ParentKey and ChildNumber, the whole list goes into the control record
				// whatever its length.
				bo.Set(this._matchField.FieldId, theList);
				bo.Update();
			}

			return true;
		}
	}
}
