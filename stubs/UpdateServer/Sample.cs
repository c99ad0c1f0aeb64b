// Stands in for the program's update server: writes a sample offer into a folder, the
// description update.json and the package it names (a zip made here, so no binaries are kept).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace UpdateServer
{
    public static class Sample
    {
        /// <summary>The file the zip holds.</summary>
        public const string Entry = "readme.txt";

        /// <summary>Writes update.json {"date": date, "file": "package.zip"} and package.zip into folder.</summary>
        public static void Make(string folder, DateTime date)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "update.json"),
                "{ \"date\": \"" + date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "\", \"file\": \"package.zip\" }\n");
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(folder, "package.zip"))))
            {
                var text = Encoding.UTF8.GetBytes("Sample update package of " + date.ToString("s", CultureInfo.InvariantCulture) + "\n");
                zip.PutNextEntry(new ZipEntry(Entry) { DateTime = date, Size = text.Length });
                zip.Write(text, 0, text.Length);
                zip.CloseEntry();
            }
        }
    }
}
