/*
 * Command-line front end that decodes journal files one argument at a time. Options set static
 * state: output path, update mode, AP and serial numbers, and the leave and remove masks. Each
 * non-option argument is decoded as soon as it is read, so options take effect only for sources
 * named after them. A source is an existing file or a path with a file mask. Each file goes
 * through CipherModule.Load and the returned XML is written out. Errors are printed and make the
 * program wait for a key before exiting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Telbetec.Utils;

namespace Telbetec.JrnDecoderHU
{
	class Program
	{
		static bool help;
		static bool pause;
		static bool update;
		static string outPath;

		static ProcessXml xmlData;

		static string ap;
		static string sn;

		/// <summary>
		/// Turns commas into '|' separators. Leave names are always uppercased, while a remove mask
		/// is uppercased only when it has no capitals, so "//hsh,//dts" becomes "//HSH|//DTS" but
		/// mixed case is kept.
		/// </summary>
		static string FixMask(string src, bool alwaysUpper)
		{
			if (string.IsNullOrEmpty(src))
				return src;

			if (alwaysUpper || src.ToLower() == src)
				return src.ToUpper().Replace(',', '|');

			return src.Replace(',', '|');
			}

		internal static void Main(string[] args)
		{
			bool recursive = false;
			List<DirectoryInfo> dirs = new List<DirectoryInfo>(15);

			help = false;
			pause = false;
			update = false;
			outPath = null;
			xmlData = null;

			if (args.Length == 0)
				DisplayHelp();

			for (int jj = 0; jj < args.Length; jj++)
				try
					{
					if (string.IsNullOrEmpty(args[jj]))
						continue;

					// Each value option advances jj to consume its argument, and continue moves on
					// to the next argument. An option given last with no value changes nothing.
					switch (args[jj].ToLower())
						{
						case "/o": case "-o": case "/out": case "-out": case "--out": case "/output": case "-output": case "--output":
							{ jj++; if (jj < args.Length) outPath = args[jj]; } continue;

						case "/u": case "-u": case "/update": case "-update": case "--update":
							update = true; continue;

						case "-?": case "/?": case "-h": case "/h": case "/help": case "-help": case "--help":
							DisplayHelp(); continue;

						case "/li": case "/leave": case "/leaveitem": case "/leaveitems": case "-li": case "-leave": case "-leaveitem": case "-leaveitems": case "--leave": case "--leaveitem": case "--leaveitems":
							{ if (object.ReferenceEquals(null, xmlData)) xmlData = new ProcessXml(); jj++; if (jj < args.Length) xmlData.leave = FixMask(args[jj], true); } continue;

						case "/ri": case "/remove": case "/removeitem": case "/removeitems": case "-ri": case "-remove": case "-removeitem": case "-removeitems": case "--remove": case "--removeitem": case "--removeitems":
							{ if (object.ReferenceEquals(null, xmlData)) xmlData = new ProcessXml(); jj++; if (jj < args.Length) xmlData.remove = FixMask(args[jj], false); } continue;

						case "-r": case "/r":	case "/recursive": case "-recursive": case "--recursive":
							recursive = true; continue;

						case "-ap": case "/ap":
							jj++; if (jj < args.Length) ap = args[jj]; continue;

						case "-sn": case "/sn":
							jj++; if (jj < args.Length) sn = args[jj]; continue;
						}

					// An argument that is neither an option nor an existing file is split into
					// directory and mask and scanned breadth-first. Subdirectories are added only
					// in recursive mode.
					if (!File.Exists(args[jj]))
						{

						string path, mask;

						AdvPath.SplitSrcPath(args[jj], out path, out mask);

						DirectoryInfo di = new DirectoryInfo(path);
						dirs.Clear();
						dirs.Add(di);

						while (dirs.Count > 0)
						    {
						    DirectoryInfo dir = dirs[0];
						    dirs.RemoveAt(0);

						    FileInfo[] fis = dir.GetFiles(mask);

						    foreach (FileInfo fi in fis)
								DecriptFile(fi.FullName);

							if (recursive)
								dirs.AddRange(dir.GetDirectories("*.*"));
						    }

						continue;
						}

					DecriptFile(args[jj]);
					}
				catch (Exception ex)
					{
					// A failure ends only this argument; later arguments are still processed.
					pause = true;
					Console.WriteLine();
					Console.WriteLine("*********************");
					Console.WriteLine(ex.Message);
					Console.WriteLine();
					}

			if (pause)
				{
				Console.WriteLine("Press any key to continue");
				Console.ReadKey(true);
				}
			}
		private static void DecriptFile(string fileName)
		{
			try
				{
				Console.WriteLine("File: {0}", fileName);

				string outFN;

				// Without /o the output sits beside the source, so "a_1.xml" becomes
				// "a_1.dec.xml". With /o the source file name is kept inside that folder.
				if (string.IsNullOrEmpty(outPath))
					outFN = Path.ChangeExtension(fileName, ".dec.xml");
				else
					outFN = Path.Combine(outPath, Path.GetFileName(fileName));

				// Update mode skips a file whose output is newer than the source.
				if (update && File.Exists(outFN))
					{
					FileInfo outFI = new FileInfo(outFN);
					FileInfo inFI = new FileInfo(fileName);

					if (outFI.LastWriteTime > inFI.LastWriteTime)
						return;
					}

				string xmlStr = CipherModule.Load(fileName, ap, sn, xmlData);

				// save output file
				FileStream fs = new FileStream(outFN, FileMode.Create, FileAccess.Write, FileShare.Read);
				// UTF-8 without a byte-order mark matches the encoding named in the declaration
				// Load writes.
				using (StreamWriter sw = new StreamWriter(fs, new UTF8Encoding(false)))
				    {
				    sw.Write(xmlStr);
				    sw.Close();
				    }
				fs.Close();
				}
			catch (Exception ex)
				{
				pause = true;
				Console.WriteLine();
				Console.WriteLine("---------------------");
				Console.WriteLine(ex.Message);
				Console.WriteLine("---------------------");
				Console.WriteLine();
				}
			}

		static void DisplayHelp()
		{
			// The help text is printed at most once, however many help switches appear.
			if (!help)
				Console.WriteLine(	@"

Usage:
  JournalDecodeCmd_HU.exe /ap AP_NUM /sn SER_NUM [/options] /o output mask

Where:
  AP_NUM  - is AP number
  SER_NUM - is serial number of AEE (not cash register)
  output  - is outputpath for decoded journal files (e. g. 'C:\journal\')
  mask    - is source path and mask of source files (e. g. 'E:\*.xml')

Available options:
  /r      - recursive mode; search also subdirectories for given file mask
  /u      - update mode; decode only new files
  /leave  followed by node names; leave only specific nodes
          (e. g. '/leave evt,lon' leaves only EVT and LON root nodes)
  /remove followed by xpath's; remove nodes according to given xpath's
          (e. g. '/remove //hsh,//dts' removes all HSH and DTS nodes

");
			help = true;
			}
		}
}
