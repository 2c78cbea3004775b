/*
 * Turns an enciphered journal file back into indented XML text. Load validates the serial number
 * first. Cipher then XORs the file with a SHA-256 key derived from the file name text after the
 * last underscore, FixRead appends closing tags the text lacks, and IsValidXml checks the root
 * structure against the AP number. An optional IProcessXml may edit the document before it is
 * written out. Each rejection throws the one shared exception.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Telbetec.JrnDecoderHU
{
	internal static class CipherModule
	{
		#region Public methods
		/// <summary>
		/// Failures while reading, deciphering or parsing are replaced by the shared error. The
		/// returned string declares UTF-8, so it must be saved in that encoding to stay consistent.
		/// </summary>
		public static string Load(string fileName, string ap, string sn, IProcessXml processing)
		{
			//	Load and decode file
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			xmlDoc.PreserveWhitespace = true;
			xmlDoc.XmlResolver = null;

			xmlDoc.PreserveWhitespace = true;

			// IsValidSN accepts a product code of n letters only against an (n+2)-letter prefix.
			// So this passes only a 10-character serial number whose prefix starts with CM.
			if (!IsValidSN(sn, "CM"))
				throw error;

			try
				{ xmlDoc.Load(FixRead(Cipher(fileName, string.Empty))); }
			catch
				{ throw error; }

			if (!IsValidXml(xmlDoc, ap))
				throw error;

			if (!object.ReferenceEquals(null, processing))
				processing.Process(xmlDoc);

			//--------------
			StringBuilder sb = new StringBuilder();

			System.Xml.XmlWriterSettings xmlSettings = new System.Xml.XmlWriterSettings();
			xmlSettings.Encoding = Encoding.UTF8;
			xmlSettings.Indent = true;
			xmlSettings.NewLineHandling = System.Xml.NewLineHandling.None;
			xmlSettings.NewLineOnAttributes = false;
			xmlSettings.OmitXmlDeclaration = false;

			using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(new StringWriter(sb), xmlSettings))
				xmlDoc.Save(xmlWriter);

			// System.Xml.XmlWriter bug, doesn't fix utf encoding when OmitXmlDeclaration = false
			sb.Replace(" encoding=\"utf-16\"?>", " encoding=\"utf-8\" ?>");
			
			return sb.ToString();
			}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Accepts only a ROWS root whose first non-whitespace child is a LON element with an APN
		/// child whose text equals ap. A missing APN, or a root holding only whitespace, throws on
		/// member access, and the catch yields false.
		/// </summary>
		private static bool IsValidXml(System.Xml.XmlDocument xmlDoc, string ap)
		{
			try
				{
				if (object.ReferenceEquals(null, xmlDoc))
					return false;
				if (object.ReferenceEquals(null, xmlDoc.DocumentElement))
					return false;
				if (object.ReferenceEquals(null, xmlDoc.DocumentElement.FirstChild))
					return false;
				if (xmlDoc.DocumentElement.Name != "ROWS")
					return false;

				System.Xml.XmlNode node = GetFirstChild(xmlDoc);

				if (node.Name != "LON")
					return false;
				if (node["APN"].InnerText != ap)
					return false;
				
				return true;
				}
			catch
				{ return false; }
			}
		private static System.Xml.XmlNode GetFirstChild(System.Xml.XmlDocument xmlDoc)
		{ return GetFirstChild(xmlDoc.DocumentElement); }
		private static System.Xml.XmlNode GetFirstChild(System.Xml.XmlElement xmlElement)
		{
			foreach (System.Xml.XmlNode node in xmlElement)
				{
				if (node.NodeType == System.Xml.XmlNodeType.Whitespace)
					continue;

				return node;
				}

			return null;
			}
		/// <summary>
		/// For "journal_0042.xml" the key base is "0042". Without an underscore LastIndexOf gives
		/// -1, and the whole name without extension is used. A non-empty keyBase goes before that
		/// text.
		/// </summary>
		private static Stream Cipher(string fileName, string keyBase)
		{
			string txt = Path.GetFileNameWithoutExtension(fileName);
			txt = txt.Substring(txt.LastIndexOf('_') + 1);

			if (string.IsNullOrEmpty(keyBase))
				keyBase = txt;
			else
				keyBase += txt;

			byte[] key = DeriveKey(keyBase);

			return Cipher(fileName, key);
			}
		/// <summary>
		/// XOR is its own inverse, so this both enciphers and deciphers. Files over 4194304 bytes
		/// give null.
		/// </summary>
		internal static Stream Cipher(string fileName, byte[] key)
		{
			byte[] buff;

			using (FileStream sr = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
				if (sr.Length > 4194304L || sr.Length < 0)
					return null;

				buff = new byte[sr.Length];

				sr.Read(buff, 0, buff.Length);
				sr.Close();
				}

			// The key repeats across the buffer. With the 32-byte key and a 70-byte file, blocks
			// start at 0, 32 and 64, and the last block stops after 6 bytes.
			for (int val = 0; val < buff.Length; val += key.Length)
			for (int jj = 0; jj < key.Length; jj++)
				{
				if (val + jj >= buff.Length)
					break;

				buff[val + jj] = (byte)(key[jj] ^ buff[val + jj]);
				}

			return new MemoryStream(buff, false);
			}
		private static byte[] DeriveKey(string keyBase)
		{
			string txt = string.Format("{0}{1}{2}", keyPrefix, keyBase, keySuffix);

			return CipherModule.GetHashAlgorithm().ComputeHash(Encoding.UTF8.GetBytes(txt));
			}
		private static HashAlgorithm GetHashAlgorithm()
		{
			return SHA256.Create();
			}
		/// <summary>
		/// When the text starts with an XML declaration, appends closing tags for elements never
		/// closed later, so a cut-off document still parses. The buffer holds 1024 spare bytes for
		/// them. Otherwise the original stream comes back at its old position.
		/// </summary>
		private static Stream FixRead(Stream srcStream)
		{
			if (object.ReferenceEquals(null, srcStream))
				return srcStream;

			long pos = srcStream.Position;
			int readed = (int)(srcStream.Length - pos);

			byte[] buff = new byte[readed + 1024];
			readed = srcStream.Read(buff, 0, readed);
			string xml = Encoding.UTF8.GetString(buff, 0, readed);
			srcStream.Seek(pos, SeekOrigin.Begin);

			// check XML and get open tags
			if (!xml.StartsWith("<?xml"))
				return srcStream;
			MatchCollection mm = Regex.Matches(xml, "</?([a-z]?:)?[a-z]*(?!/?([a-z]?:)?[a-z]*>)");

			if (object.ReferenceEquals(null, mm) || mm.Count < 1)
				return srcStream;

			// Add close tags for non valid XML after cyphering
			StringBuilder sb = new StringBuilder(1024);
			foreach (Match m in mm)
			    {
				string close = GetCloseTag(xml, m);

				if (string.IsNullOrEmpty(close))
					continue;

				int indx = xml.IndexOf(close, m.Index);

				// Inserting at the front puts the innermost closer first: an unclosed
				// "<ROWS><LON>" gains "</LON></ROWS>".
				if (indx < 0)
				    sb.Insert(0, close);
			    }

			// if not needed, don't allocate more memory
			if (sb.Length < 1)
				return srcStream;

			// add close tags to xml
			string fix = sb.ToString();
			Encoding.UTF8.GetBytes(fix, 0, fix.Length, buff, readed);

			srcStream.Close();
			srcStream.Dispose();

			return new MemoryStream(buff, 0, readed + fix.Length, false);
			}
		/// <summary>
		/// Returns null for self-closing tags and when the character after '&lt;' is not an ASCII
		/// letter, which drops declarations and closing tags. "&lt;LON id="1"&gt;" is cut at the
		/// first space and "&lt;LON&gt;" gets a '/' inserted, and both give "&lt;/LON&gt;".
		/// </summary>
		private static string GetCloseTag(string xml, Match match)
		{
			//find end of open tag
			int indx = match.Index;
			int eIndx = xml.IndexOf('>', indx);
			if (eIndx < 0)
				return null;

			string tagO = xml.Substring(indx, eIndx - indx + 1);

			// check if self close tag
			if (tagO.Length < 2 || tagO.EndsWith("/>"))
				return null;

			// check if valid tag
			char ch = tagO[1];
			if (ch < 'A' || ch > 'z' || (ch < 'a' && ch > 'Z'))
				return null;

			// find attributes
			eIndx = tagO.IndexOf(' ');

			if (eIndx < 0)
				return tagO.Insert(1, "/");

			// create close tag
			return "</" + tagO.Substring(1, eIndx - 1) + ">";
			}

		#endregion Private methods
		/// <summary>
		/// Key prefix
		/// </summary>
		private const string keyPrefix = "138306";

		/// <summary>
		/// Key suffix
		/// </summary>
		private const string keySuffix = "";

		/// <summary>
		/// Ref. serial number
		/// </summary>
		private const string sn_sernum = "TELBETEC(21 ";

		/// <summary>
		/// Per-position weights for the checksum. A 10-character number uses all nine and a
		/// 9-character one the first eight.
		/// </summary>
		private static readonly int[] sn_mul = new int[9] { 10, 2, 5, 12, 7, 31, 6, 9, 45 };

		/// <summary>
		/// default exception
		/// </summary>
		private static readonly System.ApplicationException error = new System.ApplicationException("Hibás fájl, vagy hibásan megadott azonosítók.");
		#region Serial number support
		/// <summary>
		/// 1 to 26 map to 'A' to 'Z', and larger codes give two letters, so 27 is "AA", 52 "AZ" and
		/// 53 "BA".
		/// </summary>
		private static string GetProductCode(int productCode)
		{
			if (productCode < 0)
				return null;

			if (productCode < 27)
				return ((char)(productCode + 64)).ToString();
			else
				{
				productCode -= 27;
				return string.Format("{0}{1}", GetProductCode(productCode / 26 + 1), GetProductCode(productCode % 26 + 1));
				}
			}
		private static bool IsValidSN(string sn, int firstProductCode, params int[] productCodes)
		{
			if (object.ReferenceEquals(null, productCodes) || productCodes.Length < 1)
				return IsValidSN(sn, GetProductCode(firstProductCode));

			if (string.IsNullOrEmpty(sn))
				return false;

			string[] pCodes = new string[1 + productCodes.Length];
			pCodes[0] = GetProductCode(firstProductCode);

			for (int jj = 0; jj < productCodes.Length; jj++)
				pCodes[jj + 1] = GetProductCode(productCodes[jj]);

			return IsValidSN(sn, pCodes);
			}
		private static bool IsValidSN(string sn, params string[] productCodes)
		{
			// SN's avilable from release 2.2.
			if (string.IsNullOrEmpty(sn) || (sn.Length != 9 && sn.Length != 10))
				return false;

			// Set locations
			int indx = sn.Length == 9 ? 3 : 4;
			string ap = sn.Substring(0, indx);
			string ser = sn.Substring(indx, 5);
			char chkSum = sn[indx + 5];

			// Check serial number by pattern: [AP][00000][CC]
			foreach (char ch in ap)
				if (ch < 'A' || ch > 'Z')
					return false;
			foreach (char ch in ser)
				if (ch < '0' || ch > '9')
					return false;

			// Check capital letter by pattern
			if (chkSum < '0' || chkSum > '9')
				if (chkSum < 'A' || chkSum > 'Z')
					return false;

			// Validate check sum
			int ssum = 0;
			// Each character before the check character is added with its sn_mul weight. The
			// running sum is then XORed with that character times the matching sn_sernum
			// character. The total is divided by the number of those characters and reduced modulo
			// 36.
			for (int jj = 0; jj < sn.Length - 1; jj++)
				{
				ssum += sn[jj] * sn_mul[jj];
				ssum ^= sn[jj] * sn_sernum[jj];
				}
			ssum = ssum / (sn.Length - 1) % 36;

			// convert ssum to char, and compare to check sum
			char ch2;
			// Values 0 to 9 map to '0' to '9' and 10 to 35 map to 'A' to 'Z', so 11 gives 'B'.
			if (ssum < 10)
				ch2 = (char)(ssum + '0');
			else
				ch2 = (char)(ssum - 10 + 'A');
			if (ch2 != chkSum)
				return false;

			// check AP code
			if (object.ReferenceEquals(null, productCodes) || productCodes.Length < 1)
				return true;

			// A code of n letters matches only a prefix of n + 2 letters that starts with it. So
			// "CM" needs a 4-letter prefix, which means a 10-character number.
			foreach (string pOd in productCodes)
				if (ap.Length - 2 == pOd.Length && ap.StartsWith(pOd))
					return true;

			return false;
			}

		#endregion Serial number support
		}
}
