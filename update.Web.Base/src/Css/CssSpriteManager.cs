using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using update.Lib.Web.Css.Sprites;

namespace update.Web.Base.Css
{
	/// <summary>
	/// Builds one CSS sprite per theme from the PNG images in "{InputPath}/{theme}.theme/sprites"
	/// into OutputPath, and rebuilds it after images below InputPath change.
	/// </summary>
	public sealed class CssSpriteManager : IDisposable
	{
		private readonly Dictionary<string, CssSprite> _sprites = new Dictionary<string, CssSprite>(StringComparer.OrdinalIgnoreCase);
		private FileSystemWatcher _watcher;

		public string InputPath { get; set; }

		public string OutputPath { get; set; }

		public void StartMonitoring()
		{
			if (_watcher != null || !Directory.Exists(InputPath))
				return;

			_watcher = new FileSystemWatcher(InputPath) { IncludeSubdirectories = true };
			FileSystemEventHandler changed = (sender, e) =>
			{
				// The generated files are written below the input folder too and must not start
				// another build.
				if (e.FullPath.StartsWith(OutputPath, StringComparison.OrdinalIgnoreCase))
					return;
				lock (_sprites)
					_sprites.Clear();
			};
			_watcher.Changed += changed;
			_watcher.Created += changed;
			_watcher.Deleted += changed;
			_watcher.Renamed += (sender, e) => changed(sender, e);
			_watcher.EnableRaisingEvents = true;
		}

		public void StopMonitoring()
		{
			if (_watcher == null)
				return;
			_watcher.Dispose();
			_watcher = null;
		}

		public void Dispose()
		{
			StopMonitoring();
		}

		/// <summary>
		/// Builds the theme's sprite unless it is already up to date; a theme without sprite
		/// images has none.
		/// </summary>
		public void Update(string theme)
		{
			lock (_sprites)
			{
				if (_sprites.ContainsKey(theme))
					return;

				var folder = Path.Combine(InputPath, theme + CssTools.CssThemeExtension, "sprites");
				var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.png").OrderBy(f => f, StringComparer.Ordinal).ToList() : new List<string>();
				CssSprite sprite = null;
				if (files.Count > 0)
				{
					sprite = new CssSprite(theme, OutputPath);
					new CssSpriteGenerator
					{
						ImageFiles = files.Select(f => new ImageFile { FileName = f }).ToList(),
						OutputImageFileName = sprite.ImageFileName,
						OutputCssFileName = sprite.CssFileName,
						OutputMixInsCssFileName = sprite.CssMixInsFileName,
						OutputMixInsLessFileName = sprite.LessMixInsFileName,
						ImageUrlPrefix = "../../" + WebConstants.ImagesFolderName + "/current/"
					}.Generate();
				}
				_sprites[theme] = sprite;
			}
		}

		/// <summary>
		/// The sprite of a theme; "theme-mixins" names the same sprite.
		/// </summary>
		public ICssSprite Get(string id)
		{
			if (id.EndsWith("-mixins", StringComparison.Ordinal))
				id = id.Substring(0, id.Length - "-mixins".Length);
			lock (_sprites)
			{
				CssSprite sprite;
				return _sprites.TryGetValue(id, out sprite) ? sprite : null;
			}
		}

		private sealed class CssSprite : ICssSprite
		{
			public CssSprite(string name, string outputPath)
			{
				Name = name;
				ImageFileName = Path.Combine(outputPath, string.Format(CultureInfo.InvariantCulture, CssTools.CompiledCssSpriteImageFileNamePattern, name));
				CssFileName = Path.Combine(outputPath, string.Format(CultureInfo.InvariantCulture, CssTools.CompiledCssSpriteCssFileNamePattern, name));
				CssMixInsFileName = Path.Combine(outputPath, string.Format(CultureInfo.InvariantCulture, CssTools.CompiledCssSpriteMixInsCssFileNamePattern, name));
				LessMixInsFileName = Path.ChangeExtension(CssMixInsFileName, ".less");
			}

			public string Name { get; private set; }
			public string ImageFileName { get; private set; }
			public string CssFileName { get; private set; }
			public string CssMixInsFileName { get; private set; }
			public string LessMixInsFileName { get; private set; }
		}
	}
}
