/*
 * Provides static helpers for file-system work, path building and sending files over ASP.NET
 * responses. Most of them take paths and data as object and cast them to string, byte[], Encoding
 * or Stream, so an argument of the wrong runtime type throws InvalidCastException. Before opening
 * a file, the write helpers create its parent folder through GetFileDirectoryFullName and
 * EnsureDirectory, and the two path builders create the folder of the path they format.
 * TouchFileLocked and AppendText share the static syncRoot lock. The Serve methods and
 * MapServerPath need an active HttpContext.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using b3c5uQbiQqmUmk1YWwP;

namespace FileUtilities
{
	internal class FileHelper
	{
		/// <summary>
		/// Shared by all instances and threads in the process. Only TouchFileLocked and AppendText
		/// take it, so the other write methods are not serialized against them.
		/// </summary>
		private static readonly object syncRoot = new object();

		public string CreateFormattedPath<T>(string format, T value, string suffix)
		{
			if (format == null)
			{
				throw new ArgumentNullException(ResourceLookup.Sla8iaY2ch(13992));
			}
			// TrimEnd removes every trailing forward slash, so "logs/{0}/" becomes "logs/{0}".
			// Backslashes are left alone.
			format = format.TrimEnd('/');
			// The looked-up string comes first, and value and suffix fill slots {0} and {1} of
			// format.
			string result = new StringBuilder(ResourceLookup.Sla8iaY2ch(14062)).AppendFormat(format, value, suffix).ToString();
			// format is reused to hold the folder part of the finished path. That folder is
			// created so the caller can write the returned file path at once, even though the file
			// itself does not exist yet.
			format = Path.GetDirectoryName(result);
			if (!DirectoryExists(format))
			{
				EnsureDirectory(format);
			}
			return result;
		}

		public string CreateDatedPath<T>(string format, string suffix)
		{
			if (format == null)
			{
				throw new ArgumentNullException(ResourceLookup.Sla8iaY2ch(13992));
			}
			format = format.TrimEnd('/');
			// Year, month and day fill format slots {0} to {2} and the suffix fills {3}; the parts
			// come from one read of the clock.
			DateTime now = DateTime.Now;
			string result = new StringBuilder(ResourceLookup.Sla8iaY2ch(14092)).AppendFormat(format, now.Year, now.Month, now.Day, suffix).ToString();
			// Month and day are not zero-padded unless the format asks for it, for example {1:D2}.
			// As in CreateFormattedPath, only the folder part is created.
			format = Path.GetDirectoryName(result);
			if (!DirectoryExists(format))
			{
				EnsureDirectory(format);
			}
			return result;
		}

		/// <summary>
		/// HttpContext.Current is null outside a request, so calling this there throws
		/// NullReferenceException.
		/// </summary>
		public static string MapServerPath(object path)
		{
			return HttpContext.Current.Server.MapPath((string)path);
		}

		/// <summary>
		/// Returns an empty string for a null or empty name, or when the looked-up marker is
		/// absent. Otherwise the separator and index go just before the last marker. With index -1
		/// the two substrings join back into the original name.
		/// </summary>
		public static string AppendIndexToFileName(object fileName, int index)
		{
			string result = "";
			string name = (string)fileName;
			if (string.IsNullOrEmpty(name))
			{
				return result;
			}
			int position = name.LastIndexOf(ResourceLookup.Sla8iaY2ch(2274));
			if (position == -1)
			{
				return result;
			}
			result = name.Substring(0, position) + ResourceLookup.Sla8iaY2ch(3048) + index.ToString() + name.Substring(position, name.Length - position);
			if (index == -1)
			{
				result = name.Substring(0, position) + name.Substring(position, name.Length - position);
			}
			return result;
		}

		/// <summary>
		/// The name without its extension, the index and the extension fill slots {0}, {1} and {2}
		/// of a looked-up format. For "report.txt" with index -3, the pieces are "report", 0 and
		/// ".txt", because negative indexes are clamped to 0.
		/// </summary>
		public static string BuildIndexedFileName(object directory, object fileName, int index)
		{
			string name = (string)fileName;
			if (string.IsNullOrEmpty(name))
			{
				return "";
			}
			if (index < 0)
			{
				index = 0;
			}
			string result = string.Format(ResourceLookup.Sla8iaY2ch(14142), Path.GetFileNameWithoutExtension(name), index, Path.GetExtension(name));
			// Path.Combine is used only for a non-empty folder. Otherwise the bare file name is
			// returned.
			if (!string.IsNullOrEmpty((string)directory))
			{
				result = Path.Combine((string)directory, result);
			}
			return result;
		}

		/// <summary>
		/// Directory.Exists returns false rather than throwing for a null or malformed path.
		/// </summary>
		public static bool DirectoryExists(object path)
		{
			return Directory.Exists((string)path);
		}

		public static bool FileExists(object path)
		{
			return File.Exists((string)path);
		}

		/// <summary>
		/// A missing directory throws FileNotFoundException through GetFileNames. Files are checked
		/// first, so a folder with files returns false without listing its subfolders.
		/// </summary>
		public static bool IsDirectoryEmpty(object path)
		{
			if (GetFileNames(path).Length != 0)
			{
				return false;
			}
			return GetDirectoryNames(path).Length == 0;
		}

		public static bool HasFiles(object path, object pattern)
		{
			return GetFileNamesFiltered(path, pattern, false).Length != 0;
		}

		public static bool HasFilesWithOption(object path, object pattern, bool recursive)
		{
			return GetFileNamesFiltered(path, pattern, recursive).Length != 0;
		}

		/// <summary>
		/// Directory.CreateDirectory also creates any missing parent folders.
		/// </summary>
		public static void EnsureDirectory(object path)
		{
			if (!DirectoryExists(path))
			{
				Directory.CreateDirectory((string)path);
			}
		}

		/// <summary>
		/// Creates an empty file only when none exists. An existing file is not opened, so its
		/// content stays as it was.
		/// </summary>
		public static void TouchFileLocked(object path)
		{
			try
			{
				if (!FileExists(path))
				{
					EnsureDirectory(GetFileDirectoryFullName(path));
					lock (syncRoot)
					{
						new FileStream((string)path, FileMode.OpenOrCreate).Close();
					}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Writes only when the file does not exist yet. If it does, nothing is written and the
		/// data is not stored.
		/// </summary>
		public static void WriteBytes(object path, object data)
		{
			try
			{
				if (!FileExists(path))
				{
					EnsureDirectory(GetFileDirectoryFullName(path));
					using (FileStream fileStream = new FileInfo((string)path).Create())
					{
						fileStream.Write((byte[])data, 0, ((Array)data).Length);
					}
				}
			}
			catch
			{
				throw;
			}
		}

		public static void WriteText(object path, object content)
		{
			WriteTextWithEncoding(path, content, Encoding.UTF8);
		}

		public static void WriteTextWithEncoding(object path, object content, object encoding)
		{
			try
			{
				// Any existing file is deleted first, so the write below always starts from an
				// empty file. Errors anywhere in the method are passed on to the caller.
				if (FileExists(path))
				{
					DeleteFileIfExists(path);
				}
				if (!FileExists(path))
				{
					EnsureDirectory(GetFileDirectoryFullName(path));
					using (FileStream fileStream = new FileInfo((string)path).Create())
					{
						using (StreamWriter streamWriter = new StreamWriter(fileStream, (Encoding)encoding))
						{
							streamWriter.Write((string)content);
							streamWriter.Flush();
						}
					}
				}
			}
			catch
			{
				throw;
			}
		}

		public static void ResolveDirectoryPath(object path)
		{
			if (!DirectoryExists(path))
			{
				return;
			}
			MapServerPath(path);
		}

		public static void ResolveFilePath(object path)
		{
			if (!FileExists(path))
			{
				return;
			}
			MapServerPath(path);
		}

		public static string GetFileDirectoryFullName(object path)
		{
			return new FileInfo((string)path).Directory.FullName;
		}

		/// <summary>
		/// Counts the strings ReadLine returns. An empty file gives 0, and a trailing newline adds
		/// no line, so "a\nb\n" gives 2.
		/// </summary>
		public static int CountLines(object path)
		{
			using (StreamReader streamReader = new StreamReader((string)path))
			{
				int count = 0;
				while (streamReader.ReadLine() != null)
				{
					count++;
				}
				return count;
			}
		}

		public static int GetFileSize(object path)
		{
			// The checked cast to int throws OverflowException for files of 2 GiB or more.
			return checked((int)new FileInfo((string)path).Length);
		}

		/// <summary>
		/// 1536 bytes gives 1.5.
		/// </summary>
		public static double GetFileSizeKilobytes(object path)
		{
			return Convert.ToDouble(new FileInfo((string)path).Length) / 1024.0;
		}

		/// <summary>
		/// 3145728 bytes gives 3.0.
		/// </summary>
		public static double GetFileSizeMegabytes(object path)
		{
			return Convert.ToDouble(new FileInfo((string)path).Length) / 1024.0 / 1024.0;
		}

		/// <summary>
		/// A missing folder is reported as FileNotFoundException, not DirectoryNotFoundException.
		/// Only top-level files are returned, as full paths.
		/// </summary>
		public static string[] GetFileNames(object path)
		{
			if (!DirectoryExists(path))
			{
				throw new FileNotFoundException();
			}
			return Directory.GetFiles((string)path);
		}

		/// <summary>
		/// pattern is a Directory.GetFiles wildcard such as "*.txt". With recursive set, every
		/// subfolder is searched.
		/// </summary>
		public static string[] GetFileNamesFiltered(object path, object pattern, bool recursive)
		{
			if (!DirectoryExists(path))
			{
				throw new FileNotFoundException();
			}
			if (recursive)
			{
				return Directory.GetFiles((string)path, (string)pattern, SearchOption.AllDirectories);
			}
			return Directory.GetFiles((string)path, (string)pattern, SearchOption.TopDirectoryOnly);
		}

		/// <summary>
		/// There is no existence check here, so a missing folder makes Directory.GetDirectories
		/// throw DirectoryNotFoundException.
		/// </summary>
		public static string[] GetDirectoryNames(object path)
		{
			return Directory.GetDirectories((string)path);
		}

		public static string[] GetDirectoryNamesFiltered(object path, object pattern, bool recursive)
		{
			if (recursive)
			{
				return Directory.GetDirectories((string)path, (string)pattern, SearchOption.AllDirectories);
			}
			return Directory.GetDirectories((string)path, (string)pattern, SearchOption.TopDirectoryOnly);
		}

		public static void WriteAllText(object path, object content)
		{
			WriteAllTextWithEncoding(path, content, Encoding.UTF8);
		}

		/// <summary>
		/// File.WriteAllText creates or overwrites the file, but it does not create missing folders
		/// the way WriteText does.
		/// </summary>
		public static void WriteAllTextWithEncoding(object path, object content, object encoding)
		{
			File.WriteAllText((string)path, (string)content, (Encoding)encoding);
		}

		/// <summary>
		/// The writer opens in append mode and creates the file if it is missing. Each call adds
		/// content plus a line break. The lock keeps appends from this process from interleaving.
		/// </summary>
		public static void AppendText(object path, object content)
		{
			try
			{
				lock (syncRoot)
				{
					using (StreamWriter streamWriter = new StreamWriter((string)path, true))
					{
						streamWriter.WriteLine((string)content);
					}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// A missing source returns without error. An existing destination is overwritten because
		/// CopyTo is passed true.
		/// </summary>
		public static void CopyFile(object source, object destination)
		{
			if (!FileExists(source))
			{
				return;
			}
			try
			{
				EnsureDirectory(GetFileDirectoryFullName(destination));
				new FileInfo((string)source).CopyTo((string)destination, true);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Moves source into directory under its own file name. A file with the same name there is
		/// deleted first, so File.Move does not fail on it.
		/// </summary>
		public static void RenameToUniqueName(object source, object directory)
		{
			if (!FileExists(source))
			{
				return;
			}
			try
			{
				string fileName = GetFileName(source);
				string folder = (string)directory;
				string separator = ResourceLookup.Sla8iaY2ch(8962);
				EnsureDirectory(folder);
				if (FileExists(folder + separator + fileName))
				{
					DeleteFileIfExists(folder + separator + fileName);
				}
				string target;
				// Avoids a doubled separator when folder already ends with one.
				if (folder.EndsWith(separator))
				{
					target = folder + fileName;
				}
				else
				{
					target = folder + separator + fileName;
				}
				File.Move((string)source, target);
			}
			catch
			{
				throw;
			}
		}

		public static void MoveFile(object source, object destination)
		{
			if (!FileExists(source))
			{
				return;
			}
			try
			{
				EnsureDirectory(GetFileDirectoryFullName(destination));
				// Unlike CopyFile, an existing destination makes File.Move throw, and the
				// exception is passed on, leaving the source in place.
				File.Move((string)source, (string)destination);
			}
			catch
			{
				throw;
			}
		}

		public static byte[] ReadAllBytesFromStream(object stream)
		{
			Stream input = (Stream)stream;
			try
			{
				byte[] buffer = new byte[input.Length];
				// The length is converted to int, so streams longer than int.MaxValue make this
				// throw; the stream is closed even on failure. One Read may return fewer bytes, so
				// reading goes on until the buffer is full or the stream ends.
				int read = input.Read(buffer, 0, Convert.ToInt32(input.Length));
				int count = read;
				// With a 10-byte buffer and a first Read of 4 bytes, the loop asks for the other
				// 6. If a Read returns 0, the loop stops and the unread bytes stay zero.
				while (count > 0 && read < buffer.Length)
				{
					count = input.Read(buffer, read, buffer.Length - read);
					read += count;
				}
				return buffer;
			}
			finally
			{
				input.Close();
			}
		}

		/// <summary>
		/// The size comes from GetFileSize, so a file of 2 GiB or more throws OverflowException
		/// before it is opened. FileMode.Open throws if the file is missing.
		/// </summary>
		public static byte[] ReadFileBytes(object path)
		{
			int length = GetFileSize(path);
			byte[] buffer = new byte[length];
			using (FileStream fileStream = new FileInfo((string)path).Open(FileMode.Open))
			{
				fileStream.Read(buffer, 0, length);
				return buffer;
			}
		}

		public static string ReadText(object path)
		{
			return ReadTextWithEncoding(path, Encoding.UTF8);
		}

		/// <summary>
		/// The reader is closed in finally even if ReadToEnd throws. A byte order mark in the file
		/// takes precedence over the given encoding.
		/// </summary>
		public static string ReadTextWithEncoding(object path, object encoding)
		{
			StreamReader streamReader = new StreamReader((string)path, (Encoding)encoding);
			try
			{
				return streamReader.ReadToEnd();
			}
			finally
			{
				streamReader.Close();
			}
		}

		public static string GetFileName(object path)
		{
			return new FileInfo((string)path).Name;
		}

		/// <summary>
		/// Splits at the first dot, so "archive.tar.gz" gives "archive", whereas
		/// Path.GetFileNameWithoutExtension would give "archive.tar". A name that starts with a dot
		/// gives "".
		/// </summary>
		public static string GetFileNameWithoutExtension(object path)
		{
			return new FileInfo((string)path).Name.Split(new char[1]
			{
				'.'
			})[0];
		}

		/// <summary>
		/// Extension includes the leading dot, as in ".txt", and is empty when the name has none.
		/// </summary>
		public static string GetFileExtension(object path)
		{
			return new FileInfo((string)path).Extension;
		}

		/// <summary>
		/// Top-level files are deleted first, then each subfolder together with its contents. The
		/// folder itself is kept.
		/// </summary>
		public static void DeleteDirectoryContents(object path)
		{
			if (!DirectoryExists(path))
			{
				return;
			}
			string[] files = GetFileNames(path);
			for (int i = 0; i < files.Length; i++)
			{
				DeleteFileIfExists(files[i]);
			}
			string[] directories = GetDirectoryNames(path);
			for (int j = 0; j < directories.Length; j++)
			{
				DeleteDirectory(directories[j]);
			}
		}

		/// <summary>
		/// File.Delete does not throw for a missing file. TouchFileLocked then creates an empty
		/// file, along with its folder if needed.
		/// </summary>
		public static void RemoveAndRecreateFile(object path)
		{
			File.Delete((string)path);
			TouchFileLocked(path);
		}

		public static void DeleteFileIfExists(object path)
		{
			if (FileExists(path))
			{
				File.Delete((string)path);
			}
		}

		public static void DeleteDirectory(object path)
		{
			if (DirectoryExists(path))
			{
				Directory.Delete((string)path, true);
			}
		}

		/// <summary>
		/// The folder and an empty file are created first. The writer opens with append set to
		/// false, which truncates the file. Encoding.UTF8 puts a byte order mark at the start.
		/// </summary>
		public static void OverwriteFile(object path, object content)
		{
			FileInfo fileInfo = new FileInfo((string)path);
			if (!fileInfo.Directory.Exists)
			{
				fileInfo.Directory.Create();
			}
			if (!fileInfo.Exists)
			{
				fileInfo.Create().Close();
			}
			StreamWriter streamWriter = new StreamWriter((string)path, false, Encoding.UTF8);
			try
			{
				streamWriter.Write((string)content);
				streamWriter.Flush();
			}
			finally
			{
				// Close runs even if writing fails, so the file handle is not left open.
				streamWriter.Close();
			}
		}

		public static void OverwriteFileWithEncoding(object path, object content, object encodingName)
		{
			FileInfo fileInfo = new FileInfo((string)path);
			if (!fileInfo.Directory.Exists)
			{
				fileInfo.Directory.Create();
			}
			if (!fileInfo.Exists)
			{
				fileInfo.Create().Close();
			}
			// An unknown encoding name makes Encoding.GetEncoding throw ArgumentException, and by
			// then the folder and empty file already exist.
			StreamWriter streamWriter = new StreamWriter((string)path, false, Encoding.GetEncoding((string)encodingName));
			try
			{
				streamWriter.Write((string)content);
				streamWriter.Flush();
			}
			finally
			{
				streamWriter.Close();
			}
		}

		/// <summary>
		/// Each Serve method sets a looked-up content type, writes the file into the response and
		/// calls End. End stops further processing of the request, so code after the call does not
		/// run.
		/// </summary>
		public static void ServeFileByType(object path)
		{
			HttpResponse response = HttpContext.Current.Response;
			response.ContentType = ResourceLookup.Sla8iaY2ch(14166);
			response.WriteFile((string)path);
			response.End();
		}

		public static void ServeFileByMime(object path)
		{
			HttpResponse response = HttpContext.Current.Response;
			response.ContentType = ResourceLookup.Sla8iaY2ch(14200);
			response.WriteFile((string)path);
			response.End();
		}

		public static void ServeFileByExtension(object path)
		{
			HttpResponse response = HttpContext.Current.Response;
			response.ContentType = ResourceLookup.Sla8iaY2ch(14240);
			response.WriteFile((string)path);
			response.End();
		}

		public static void ServeFileAndStop(object path)
		{
			HttpResponse response = HttpContext.Current.Response;
			response.ContentType = ResourceLookup.Sla8iaY2ch(14286);
			response.WriteFile((string)path);
			response.End();
		}

		/// <summary>
		/// No content type is set here, so the response keeps whatever type it already had.
		/// </summary>
		public static void ServeFileThenEnd(object path)
		{
			HttpResponse response = HttpContext.Current.Response;
			response.WriteFile((string)path);
			response.End();
		}

		public static byte[] ReadFileAllBytes(object path)
		{
			byte[] buffer = null;
			// OpenRead opens the file for reading only. The buffer is sized from the open stream
			// rather than from a separate FileInfo lookup as in ReadFileBytes.
			using (FileStream fileStream = new FileInfo((string)path).OpenRead())
			{
				buffer = new byte[fileStream.Length];
				fileStream.Read(buffer, 0, Convert.ToInt32(fileStream.Length));
			}
			return buffer;
		}
	}
}
