using System;
using System.IO;
using System.Linq;
using Plugin.Settings;
using SQLite;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.QuestionEngineServiceReference;

namespace App.Droid
{
	/// <summary>
	/// The local database in the app's files folder; the credentials and the device id are kept in the settings.
	/// </summary>
	public class SQLiteAndroid : ISQLiteDatabase
	{
		static string FilesDir => Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify);

		public SQLiteConnection GetConnection()
		{
			Directory.CreateDirectory(FilesDir);
			return new SQLiteConnection(Path.Combine(FilesDir, "SurveyEngine.db3"));
		}

		/// <summary>
		/// Hands the rows to InsertItems of the table class that has the table's name, e.g. VERSION for table VERSION.
		/// </summary>
		public int InsertBulk(ImportDataModel importDataModel)
		{
			var table = typeof(VERSION).Assembly.GetTypes().First(t => t.Namespace == typeof(VERSION).Namespace && string.Equals(t.Name, importDataModel.TableName, StringComparison.OrdinalIgnoreCase));
			table.GetMethod("InsertItems", new[] { typeof(ImportDataModel) }).Invoke(null, new object[] { importDataModel });
			return importDataModel.ImportDataRowModels.Count;
		}

		public string GetUsername()
		{
			return CrossSettings.Current.GetValueOrDefault("Username", string.Empty);
		}

		public string GetPassword()
		{
			return CrossSettings.Current.GetValueOrDefault("Password", string.Empty);
		}

		public void SaveCredentials(string userName, string password)
		{
			CrossSettings.Current.AddOrUpdateValue("Username", userName);
			CrossSettings.Current.AddOrUpdateValue("Password", password);
		}

		public void DeleteCredentials()
		{
			CrossSettings.Current.AddOrUpdateValue<string>("Username", null);
			CrossSettings.Current.AddOrUpdateValue<string>("Password", null);
		}

		public string GetVersion()
		{
			return typeof(SQLiteAndroid).Assembly.GetName().Version.ToString(2);
		}

		/// <summary>
		/// A 64-bit number in hex, as Android's ANDROID_ID, made on first use.
		/// </summary>
		public string GetDeviceId()
		{
			var deviceId = CrossSettings.Current.GetValueOrDefault("DeviceId", string.Empty);
			if (deviceId == string.Empty)
			{
				deviceId = Guid.NewGuid().ToString("N").Substring(0, 16);
				CrossSettings.Current.AddOrUpdateValue("DeviceId", deviceId);
			}
			return deviceId;
		}
	}
}
