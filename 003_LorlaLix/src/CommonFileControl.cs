using System;
using System.IO;
using Android.Graphics;
using Android.OS;

namespace LorlaLix
{
	public static class CommonFileControl
	{
		public static void SaveToPhotosAlbum(Bitmap bmp)
		{
			//获取SDCard目录
			try
			{
				string strDir = Android.OS.Environment.ExternalStorageDirectory?.ToString() + "/DCIM/DSB/";

				using (FileStream os = new FileStream(strDir + "TEST.jpg", FileMode.CreateNew))
				{
					bmp.Compress(Bitmap.CompressFormat.Jpeg, 95, os);
				}
			}
			catch (Exception)
			{
			}
		}
		public static void SaveJpgToCommonFolder(object file, string picJpgName){ 
			var sdcardBase = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
		}
	}
}
