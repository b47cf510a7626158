using System;
using System.IO;
using System.Collections;
using java.util.zip;
using java.io;

namespace Core.solmeren.utilities
{
	/// <summary>
	/// The Zipper class provides a way of zipping/unzipping a folder with subfolder or 
	/// for just a single file.
	/// 
	/// </summary>
	public class Zipper
	{
		private ArrayList files = new ArrayList();


		/// <summary>
		/// Constructor for the Zipper class
		/// </summary>
		public Zipper()
		{
		}

		/// <summary>
		/// Takes a path to a folder or a single file and zips it into a zip file
		/// named after the last part of the path.
		/// </summary>
		/// <param name="path"></param>
		public void zip(string path)
		{
			string [] splittetPath = path.Split(System.IO.Path.DirectorySeparatorChar);

			string zipFileName = splittetPath[splittetPath.Length-1] + ".zip";
			FileOutputStream fos = new FileOutputStream(zipFileName);
			ZipOutputStream lzipper = new ZipOutputStream(fos);
			try
			{

			ArrayList fileList = new ArrayList();
			int index = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			if(Directory.Exists(path))
				fileList = this.getAllFileNamesRecursively(path);
			else 
				fileList.Add(path);
			
			
			foreach (string file in fileList)
			{
				FileInputStream fis = new FileInputStream(file);
				try
				{
				ZipEntry zipEntry = new ZipEntry(file.Substring(index+1, file.Length-(index+1)).Replace('\\', '/'));
				
				lzipper.putNextEntry(zipEntry);
				sbyte[] barray = new sbyte[1024];
				int byteLength;
				while((byteLength = fis.read(barray))>=0)
				{
					lzipper.write(barray, 0, byteLength);
				}
				lzipper.closeEntry();
				}
				finally
				{
				fis.close();
				}
			}
			}
			finally
			{
			
			try
			{
			lzipper.close();
			}
			finally
			{
			fos.close();
			}
			}
		}

		/// <summary>
		/// Takes a zip file and a destination dir and unzips the content of the zip file to 
		/// the destination dir.
		/// 
		/// </summary>
		/// <param name="zipFileName"> The adresse for the zip file</param>
		/// <param name="destinationDir">The destination directory for the content of the zip file</param>
		public void unZip(string zipFileName, string destinationDir)
		{
			  sbyte[] barray = new sbyte[1024];
			  int bytesLength;
			  FileInputStream fileInputStream = new FileInputStream(zipFileName);
			  ZipInputStream zipInputStream = new ZipInputStream((InputStream) fileInputStream);
			  try
			  {
			  ZipEntry zipEntry;
			  while((zipEntry = zipInputStream.getNextEntry())!=null)
			  {
				     int index = zipEntry.getName().LastIndexOf('/');
				     if(index > 0)
				     {
					    //the folder eventually has to be created
					    string folder = this.resolveEntryPath(destinationDir, zipEntry.getName().Substring(0,index));
					    DirectoryInfo direcotry = new DirectoryInfo(folder);
					    if(!direcotry.Exists)
						    direcotry.Create();
				     }
				     if(zipEntry.isDirectory())
					    continue;
				     FileOutputStream fileOutputStream = new FileOutputStream(this.resolveEntryPath(destinationDir, zipEntry.getName()));
				     try
				     {
				     while((bytesLength=zipInputStream.read(barray))>=0)
				     {
					    fileOutputStream.write(barray, 0, bytesLength); 
				    }
				    }
				    finally
				    {
				    fileOutputStream.close();
				    }
			 }
			 }
			 finally
			 {
			 try
			 {
			 zipInputStream.close();
			 }
			 finally
			 {
			 fileInputStream.close();
			 }
			 }
		}

		/// <summary>
		/// Resolves the path of a zip entry below the destination directory and makes sure
		/// that it does not lead outside of it.
		/// </summary>
		/// <param name="destinationDir">The destination directory for the content of the zip file</param>
		/// <param name="entryName">The name of the zip entry</param>
		/// <returns>The full path of the entry inside the destination directory</returns>
		private string resolveEntryPath(string destinationDir, string entryName)
		{
			string basePath = System.IO.Path.GetFullPath(destinationDir + System.IO.Path.DirectorySeparatorChar);
			string fullPath = System.IO.Path.GetFullPath(destinationDir + System.IO.Path.DirectorySeparatorChar + entryName);
			if(!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
				throw new System.IO.IOException("Zip entry is outside the destination directory: " + entryName);
			return fullPath;
		}

		/// <summary>
		/// Takes a path to a root folder and collects the paths of all the files contained 
		/// in it and its subfolders. 
		/// 
		/// </summary>
		/// <param name="path">Root folder to packet</param>
		/// <returns>Arraylist of filepaths including subfolder-files</returns>
		public ArrayList getAllFileNamesRecursively(string path)
		{
			files = new ArrayList();
			this.crawlPath("", path);
			return files;
		}

		/// <summary>
		/// Private help method to getAllFileNamesRecursively method. 
		/// Recursivly adds the paths of all files in the folder and its subfolders to an arraylist.
		/// 
		/// </summary>
		/// <param name="root">Prefix put in front of every path</param>
		/// <param name="path">The path (directory) to start with</param>
		private void crawlPath(string root, string path)
		{
			  string fileExtention="*";
		 	  DirectoryInfo dir = new DirectoryInfo(path);
			 
			  foreach (FileInfo f in dir.GetFiles(fileExtention))
			  {
				    System.Console.WriteLine("Found file: "
					    + root + path + "\\" + f.Name + "");
			            files.Add(root + path + System.IO.Path.DirectorySeparatorChar +  f.Name.ToString());
			  }

			  foreach (DirectoryInfo d in dir.GetDirectories())
			  {
				    crawlPath(root, path +  System.IO.Path.DirectorySeparatorChar + d.Name);
			  }
		}


	}
}
