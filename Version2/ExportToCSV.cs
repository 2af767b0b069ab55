namespace Version2 {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;

	/// <summary>
	/// Just a basic static class to handle exporting data to a csv
	/// </summary>
	internal class ExportToCSV {
		/// <summary>
		/// If false call initialize()
		/// </summary>
		private static bool initialized;

		/// <summary>
		/// Inialized by call to initialized() if not initialized = true;
		/// </summary>
		private static FileStream fileStream;

		/// <summary>
		/// Inialized by call to initialized() if not initialized = true;
		/// </summary>
		private static StreamWriter sWriter;

		/// <summary>
		/// Class Initialization function.
		/// Checks for a "Social Data" directoy - creates it if it does not exist.
		/// Opens and prepares a file for CSV manipulation.
		/// 
		/// After calling initializer the static class is referenced via SaveToFile(List of DataPoints) and Dispose().
		/// </summary>
		private static void initialize() {
			if (!Directory.Exists("Social Data")) {
				Directory.CreateDirectory("Social Data");
			}
			// Named by date and hour, e.g. "3-14-2024 1500.csv"; ToShortDateString is
			// culture-dependent. An existing file of that hour is truncated and written anew.
			fileStream = new FileStream("Social Data\\" + DateTime.Now.ToShortDateString().Replace("/", "-") + " " + DateTime.Now.Hour.ToString() + "00.csv", System.IO.FileMode.Create);
			sWriter = new StreamWriter(fileStream);
			sWriter.WriteLine("EntryTime,EntryID,Latitude,Longitude,Entry,User,PictureUrl");
			initialized = true;
		}

		/// <summary>
		/// For taking in a list of social data points and storing them in the current CSV file.
		/// </summary>
		public static void SaveToFile(List<SocialDataPoint> data) {
			// Initialized once, so all later saves go to the first hour's file even after the hour
			// changes.
			if (!initialized)
				initialize();

			foreach (SocialDataPoint d in data) {
				// Text and user name are quoted CSV fields, inner quotes doubled. Coordinates are
				// written in the invariant culture, and NaN ones become empty cells.
				sWriter.WriteLine("{0},{1},{2},{3},\"{4}\",\"{5}\",{6}", d.BirthDate, d.Id, d.Lat.ToString(CultureInfo.InvariantCulture).Replace("NaN", ""), d.Lon.ToString(CultureInfo.InvariantCulture).Replace("NaN", ""), d.Text?.Replace("\"", "\"\""), d.User.Name?.Replace("\"", "\"\""), d.PictureUrl);
			}
		}

		/// <summary>
		/// Throws if called before any SaveToFile, since the writer is only created by initialize.
		/// </summary>
		public static void Dispose() {
			sWriter.Close();
			fileStream.Close();
			sWriter.Dispose();
			fileStream.Dispose();
		}
	}
}
