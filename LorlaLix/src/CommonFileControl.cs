/*
 * Writes a bitmap as a JPEG into a folder under external storage and reports success as a bool.
 */
using System;
using System.IO;
using Android.Graphics;
using Android.OS;

namespace LorlaLix
{
	public static class CommonFileControl
	{
		public static bool SaveToPhotosAlbum(Bitmap bmp)
		{
			//获取SDCard目录
			try
			{
				// If ExternalStorageDirectory is null, the ?. yields null, and concatenation
				// treats it as empty, so the path becomes just "/DCIM/DSB/".
				string strDir = Android.OS.Environment.ExternalStorageDirectory?.ToString() + "/DCIM/DSB/";
				Directory.CreateDirectory(strDir);

				// FileMode.Create overwrites the same file name on every call. Any exception,
				// including one from CreateDirectory, makes the method return false.
				using (FileStream os = new FileStream(strDir + "TEST.jpg", FileMode.Create))
				{
					bmp.Compress(Bitmap.CompressFormat.Jpeg, 95, os);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		public static void SaveJpgToCommonFolder(object file, string picJpgName){ 
			var sdcardBase = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
		}
	}
}
