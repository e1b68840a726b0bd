/*
 * Loads a test data set from a file and resolves every path it refers to by the same rule.
 * Environment variables are expanded, a relative path is anchored to a folder, and a
 * vertical-specific variant is used if one exists.
 */
using System;
using System.Globalization;
using System.IO;
using update.Crm.Contracts.Data.Tests;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;

namespace update.Crm.Extensions
{
	public static class TestDataSetServiceExtensions
	{
		public static TestDataSet LoadDataSet(this ITestDataSetService service, string dataSetPath, VerticalType vertical, string basePath)
		{
			using (var reader = new StreamReader(ResolvePath(dataSetPath, vertical, basePath)))
			{
				return service.LoadDataSet(reader, CreateResolver(vertical, basePath));
			}
		}

		private static TestDataSetPathResolver CreateResolver(VerticalType vertical, string basePath)
		{
			// The resolver captures vertical and basePath, so nested files use the same vertical,
			// and a null folder falls back to basePath.
			return (fileName, folder) => ResolvePath(fileName, vertical, folder ?? basePath);
		}

		private static string ResolvePath(string relativePath, VerticalType vertical, string folder)
		{
			var resolvedPath = Environment.ExpandEnvironmentVariables(relativePath);
			if (!Path.IsPathRooted(resolvedPath) && folder != null)
			{
				resolvedPath = Path.Combine(folder, resolvedPath);
			}

			var extension = Path.GetExtension(resolvedPath);
			// For example "data\accounts.xml" with vertical BtB gives "data\accounts_BtB.xml", and
			// that path is used only if the file exists.
			var verticalPath = string.Format(CultureInfo.InvariantCulture, "{0}_{1}{2}", Path.GetFileNameWithoutExtension(resolvedPath), vertical, extension);
			verticalPath = Path.Combine(Path.GetDirectoryName(resolvedPath) ?? string.Empty, verticalPath);
			if (File.Exists(verticalPath))
			{
				resolvedPath = verticalPath;
			}

			return resolvedPath;
		}
	}
}
