/*
 * Turns a journal file into indented XML text. Decode picks a loader by file extension. Package
 * files hold a DER signed-data structure, possibly XOR-encrypted as a whole, whose digested-data
 * octet string carries the XML. Other files are XOR-encrypted XML text, which gets closing tags
 * appended for elements left open when it starts with the XML header. Both loaders check the
 * serial with IsValidSerial and the header's product with IsProductDocument. The XOR key is the
 * SHA-256 hash of a string built from the part of the file name after its last '_'. After loading,
 * an optional license filter removes elements, Indent rewrites the whitespace, and the document is
 * written out as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Security.Cryptography;

namespace JournalDecode
{
    /// <summary>
    /// 복호화 도구
    /// </summary>
    internal static class JournalDecoder
    {
        /// <summary>
        /// Both codes are two letters long, and IsValidSerial only matches a code against a prefix
        /// two characters longer, so every shown check accepts only ten-character serials starting
        /// with "CM" or "CT".
        /// </summary>
        private const string ProductCode = "CM";
        private const string ExtraProductCode = "CT";
        private const string Marker = "TELBETEC(21 ";

        /// <summary>
        /// Maps a number to letters: 1 to 26 give 'A' to 'Z' and 0 gives '@'. From 27 on, two
        /// letters are formed, so 27 gives "AA", 28 "AB", 52 "AZ" and 53 "BA"; negative input gives
        /// null.
        /// </summary>
        private static string ToProductLetters(int 대상)
        {
            if (대상 < 0)
            {
                return null;
            }
            if (대상 < 27)
            {
                return ((char)(대상 + 64)).ToString();
            }
            대상 -= 27;
            return string.Format("{0}{1}", JournalDecoder.ToProductLetters(대상 / 26 + 1), JournalDecoder.ToProductLetters(대상 % 26 + 1));
        }

        private static bool IsValidSerial(string 대상, int 요소, params int[] 품종들)
        {
            // With no extra numbers, the single code for 요소 is checked alone.
            if (품종들 == null || 품종들.Length < 1)
            {
                return JournalDecoder.IsValidSerial(대상, new string[] { JournalDecoder.ToProductLetters(요소) });
            }
            if (string.IsNullOrEmpty(대상))
            {
                return false;
            }

            // The code list holds 요소 first, then each number of 품종들, all converted by
            // ToProductLetters.
            string[] codes = new string[1 + 품종들.Length];
            codes[0] = JournalDecoder.ToProductLetters(요소);
            for (int index = 0; index < 품종들.Length; ++index)
            {
                codes[index + 1] = JournalDecoder.ToProductLetters(품종들[index]);
            }

            return JournalDecoder.IsValidSerial(대상, codes);
        }

        /// <summary>
        /// Accepts a 9-character serial laid out as three letters, five digits and one check
        /// character, or a 10-character one with four letters. The check character must equal a
        /// checksum of all the other characters, and when codes are given the prefix must start
        /// with one of them.
        /// </summary>
        private static bool IsValidSerial(string 대상, params string[] 품종들)
        {
            //일련번호 길이가 맞지 않으면 거부
            if (string.IsNullOrEmpty(대상) || 대상.Length != 9 && 대상.Length != 10)
            {
                return false;
            }

            // For "CMAB12345X" the prefix is "CMAB", the number "12345" and the check character
            // 'X'.
            int prefixLength = (대상.Length == 9 ? 3 : 4);
            string prefix = 대상.Substring(0, prefixLength);
            string number = 대상.Substring(prefixLength, 5);
            char checkChar = 대상[prefixLength + 5];

            //프로그램 식별자가 대문자 알파벳으로 돼 있지 않으면 거부
            foreach (char letter in prefix)
            {
                if (letter < 'A' || letter > 'Z')
                {
                    return false;
                }
            }

            //제품 일련번호가 숫자로 돼 있지 않으면 거부
            foreach (char digit in number)
            {
                if (digit < '0' || digit > '9')
                {
                    return false;
                }
            }

            //검증 값의 문자코드가 대문자 알파벳 또는 숫자 문자코드가 아니면 거부
            if (checkChar < '0' || checkChar > '9')
            {
                if (checkChar < 'A' || checkChar > 'Z')
                {
                    return false;
                }
            }

            //검증 값을 계산해 일치하는지 비교해서 일치하지 않으면 거부
            int sum = 0;
            // Each character except the check character is multiplied by its weight and added,
            // then the total is XORed with the character times its mask entry. Weights has nine
            // entries, covering index 8, the last index a ten-character serial reaches.
            for (int index = 0; index < 대상.Length - 1; ++index)
            {
                sum += 대상[index] * JournalDecoder.Weights[index];
                sum ^= (대상[index] * StringTable.SerialMask()[index]);
            }
            // The total is divided by the number of characters summed and reduced modulo 36; a
            // total of 1234 for a nine-character serial gives 1234 / 8 = 154 and 154 % 36 = 10.
            sum = (sum / (대상.Length - 1)) % 36;
            char expected;

            // Values 0 to 9 map to '0' to '9' and 10 to 35 map to 'A' to 'Z', so 10 becomes 'A'.
            if (sum < 10)
            {
                expected = (char)(sum + 48);
            }
            else
            {
                expected = ((char)(sum - 10 + 65));
            }

            if (expected != checkChar)
            {
                return false;
            }

            // 검증 값 일치 시 지정된 제품을 암호화한 것인지 확인해 맞으면 통과

            if (품종들 == null || 품종들.Length < 1)
            {
                // Without codes, any serial with a correct checksum passes.
                return true;
            }
            foreach (string code in 품종들)
            {
                // The prefix must be exactly two characters longer than the code and start with
                // it. "CMAB" matches "CM", while the three-letter prefix of a nine-character
                // serial matches no two-letter code.
                if (prefix.Length - 2 == code.Length && prefix.StartsWith(code))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 파일을 복호화함
        /// </summary>
        /// <param name="대상">복호화할 파일 경로</param>
        /// <param name="품종">지정된 제품</param>
        /// <param name="일련번호">지정된 일련번호</param>
        /// <param name="라이선스">라이선스 처리 도구</param>
        /// <returns>복호화된 텍스트</returns>
        public static string Decode(string 대상, string 품종, string 일련번호, ILicenseFilter 라이선스)
        {
            XmlDocument document;
            // The extension is compared ignoring case; a file with the package extension goes
            // through the DER loader, and every other file goes through the text loader.
            if (string.Equals(Path.GetExtension(대상),
                    StringTable.PackageExtension(), StringComparison.CurrentCultureIgnoreCase))
            {
                document = LoadPackageDocument(대상, 품종, 일련번호);
            }
            else
            {
                document = LoadTextDocument(대상, 품종, 일련번호);
            }
            // With no filter, the document is written unchanged apart from indentation.
            if (라이선스 != null)
            {
                라이선스.Apply(document);
            }

            JournalDecoder.Indent(document);

            StringBuilder output = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            // Replace turns the line feeds that Indent inserts into NewLineChars, so the output
            // uses the platform line ending.
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.NewLineOnAttributes = false;
            settings.OmitXmlDeclaration = false;
            settings.NewLineChars = Environment.NewLine;
            using (XmlWriter writer = XmlWriter.Create(new StringWriter(output), settings))
            {
                document.Save(writer);
            }
            output.Replace(StringTable.OutputSearch(), StringTable.OutputReplacement());
            return output.ToString().Trim();
        }

        private static void Indent(XmlDocument 대상)
        {
            // pending is used as a first-in first-out queue, so nodes are handled level by level,
            // starting at the root with depth 0.
            List<JournalDecoder.IndentEntry> pending = new List<JournalDecoder.IndentEntry>(1024);
            pending.Add(new JournalDecoder.IndentEntry(0, 대상.DocumentElement));
            while (pending.Count > 0)
            {
                JournalDecoder.IndentEntry entry = pending[0];
                pending.RemoveAt(0);

                // All child elements are queued before this node's own child list is edited
                // further down; text, comment and other nodes are not queued and get no
                // indentation of their own.
                foreach (XmlNode child in entry.Node)
                {
                    XmlNodeType childType = child.NodeType;
                    if (childType == XmlNodeType.Element || childType == XmlNodeType.EndElement)
                    {
                        pending.Add(new JournalDecoder.IndentEntry(entry.Depth + 1, child));
                    }
                }

                XmlNode node = entry.Node;
                // Indentation is a line feed plus two spaces per level: depth 0 gives a bare line
                // feed, and depth 2 gives a line feed and four spaces.
                string indent = "\n";
                if (entry.Depth > 0)
                {
                    indent += new string(' ', 2 * entry.Depth);
                }

                if (node.PreviousSibling != null)
                {
                    switch (node.PreviousSibling.NodeType)
                    {
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.Text:
                            // Trailing whitespace of the preceding text is replaced, not added to,
                            // so text ending in spaces and a line feed ends in exactly this node's
                            // indentation.
                            node.PreviousSibling.InnerText = node.PreviousSibling.InnerText.TrimEnd() + indent;
                            break;
                        case XmlNodeType.Element:
                        case XmlNodeType.EndElement:
                            // Between two adjacent elements, a new text node carries the
                            // indentation; other sibling types, such as comments, leave the
                            // spacing as it is.
                            node.ParentNode.InsertBefore(대상.CreateTextNode(indent), node);
                            break;
                    }
                }
                else if (node.ParentNode != null)
                {
                    // A first child gets its indentation inserted before it in its parent.
                    node.ParentNode.InsertBefore(대상.CreateTextNode(indent), node);
                }

                // The end of the node's content gets this node's own indentation, so its closing
                // tag lines up with its opening tag.
                if (node.LastChild != null)
                {
                    if (node.LastChild == node.FirstChild) // 자식이 하나만 있을 경우
                    {
                        XmlNodeType lastType = node.LastChild.NodeType;
                        // A lone child made only of line breaks, as in <a> followed by a line feed
                        // and </a>, is emptied, so the element closes on the same line.
                        if ((lastType == XmlNodeType.Text || lastType == XmlNodeType.Whitespace) &&
                            !string.IsNullOrEmpty(node.LastChild.InnerText) &&
                            string.IsNullOrEmpty(node.LastChild.InnerText.TrimEnd(new[] { '\n', '\r' })))
                        {
                            node.LastChild.InnerText = string.Empty;
                        }
                    }
                    else
                    {
                        switch (node.LastChild.NodeType)
                        {
                            case XmlNodeType.Text:
                            case XmlNodeType.Whitespace:
                                node.LastChild.InnerText = node.LastChild.InnerText.TrimEnd() + indent;
                                break;
                            case XmlNodeType.Element:
                            case XmlNodeType.EndElement:
                                // When the last child is an element, a text node after it moves
                                // the closing tag onto its own line.
                                node.InsertAfter(대상.CreateTextNode(indent), node.LastChild);
                                break;
                        }
                    }
                }
            }
        }

        private static bool EndsWithNewLine(string 대상)
        {
            if (string.IsNullOrEmpty(대상))
            {
                return false;
            }
            return 대상.EndsWith("\n") || 대상.EndsWith("\n\n");
        }

        /// <summary>
        /// 텍스트 XML 파일을 복호화함
        /// </summary>
        /// <param name="대상">텍스트 XML 파일 경로</param>
        /// <param name="품종">지정된 제품</param>
        /// <param name="일련번호">지정된 일련번호</param>
        /// <returns>복호화된 텍스트 XML 문서</returns>
        private static XmlDocument LoadTextDocument(string 대상, string 품종, string 일련번호)
        {
            XmlDocument document = new XmlDocument();
            // Whitespace is kept so that Indent can rework the existing spacing, and external
            // resources are not resolved while loading.
            document.PreserveWhitespace = true;
            document.XmlResolver = null;

            // The serial is checked before the file is opened, so a bad serial fails without
            // reading anything.
            if (!JournalDecoder.IsValidSerial(일련번호, JournalDecoder.ProductCode, JournalDecoder.ExtraProductCode))
            {
                throw JournalDecoder.InvalidException;
            }

            try
            {
                // The file is XOR-decrypted in memory and open tags are closed before parsing; any
                // failure, including malformed XML, becomes InvalidException.
                document.Load(CloseOpenTags(OpenDecrypted(대상, string.Empty)));
            }
            catch
            {
                throw JournalDecoder.InvalidException;
            }

            // The document must carry the requested product in its header; otherwise it is
            // rejected the same way as a failed decryption.
            if (!JournalDecoder.IsProductDocument(document, 품종))
            {
                throw JournalDecoder.InvalidException;
            }

            return document;
        }

        /// <summary>
        /// 묶음 암호화 파일을 복호화함
        /// </summary>
        /// <param name="대상">묶음 암호화 파일 경로</param>
        /// <param name="품종">지정된 제품</param>
        /// <param name="일련번호">지정된 일련번호</param>
        /// <returns>복호화된 묶음 암호화 문서</returns>
        private static XmlDocument LoadPackageDocument(string 대상, string 품종, string 일련번호)
        {
            try
            {
                using (FileStream file = new FileStream(대상, FileMode.Open, FileAccess.Read))
                {
                    Stream stream = file;

                    try
                    {
                        // Whole-file decryption is only tried when a product or serial is given;
                        // otherwise the file is read directly as DER.
                        bool invalidSerial = false, decrypted = false;
                        if (!string.IsNullOrEmpty(품종) || !string.IsNullOrEmpty(일련번호))
                        {
                            if (!JournalDecoder.IsValidSerial(일련번호, JournalDecoder.ProductCode, JournalDecoder.ExtraProductCode))
                            {
                                invalidSerial = true;
                            }
                            // OpenDecrypted reads the file on its own, so file stays at position 0
                            // for the fallback below.
                            stream = JournalDecoder.OpenDecrypted(대상, string.Empty);
                            decrypted = true;
                        }

                        DerReader reader = new DerReader(stream);

                        byte tag = reader.ReadTag();
                        if (decrypted)
                        {
                            // A first decrypted byte of 48, the SEQUENCE tag, counts as a
                            // successful decryption, and only then does a bad serial stop the
                            // load.
                            if (tag == 48)
                            {
                                if (invalidSerial)
                                {
                                    throw JournalDecoder.InvalidException;
                                }
                            }
                            else
                            {
                                // Otherwise the file is taken as unencrypted: the decrypted copy
                                // is released and reading restarts from the first byte of file.
                                stream.Close();
                                stream.Dispose();

                                stream = file;
                                reader = new DerReader(file);

                                tag = reader.ReadTag();
                            }
                        }

                        if (tag != DerReader.TagSequence)
                        {
                            throw new InvalidDataException();
                        }

                        // Each outer container must be non-empty and end exactly at the end of the
                        // stream. For a 500-byte file whose header is 0x30 0x82 0x01 0xF0, the
                        // position is 4 and 496 = 0x1F0 bytes remain, so the check passes.
                        JournalDecoder.CheckRemaining(reader.ReadLength(), stream);

                        // The SEQUENCE must open with the signed-data object identifier.
                        if (!reader.MatchObjectIdentifier(DerReader.SignedDataOid))
                        {
                            throw new InvalidDataException();
                        }

                        tag = reader.ReadTag();
                        if (tag != DerReader.TagExplicit)
                        {
                            throw new InvalidDataException();
                        }

                        JournalDecoder.CheckRemaining(reader.ReadLength(), stream);

                        tag = reader.ReadTag();
                        if (tag != DerReader.TagSequence)
                        {
                            throw new InvalidDataException();
                        }

                        JournalDecoder.CheckRemaining(reader.ReadLength(), stream);

                        uint contentLength;
                        // Elements are walked one by one until a SEQUENCE whose first element is
                        // the digested-data identifier. The loop has no other exit, so reaching
                        // the end of the stream ends it with an exception from the reader.
                        while (true)
                        {
                            tag = reader.ReadTag();
                            uint elementLength = reader.ReadLength();

                            if (tag == DerReader.TagSequence)
                            {
                                // start is taken after the SEQUENCE's tag and length, so consumed
                                // counts only the identifier bytes that MatchObjectIdentifier
                                // read, and Skip passes over the rest of the SEQUENCE.
                                long start = stream.Position;
                                if (reader.MatchObjectIdentifier(DerReader.DigestedDataOid))
                                {
                                    break; // 일치 (목적 지점 도달)
                                }
                                else
                                {
                                    long consumed = stream.Position - start;
                                    reader.Skip(elementLength - (uint)consumed);
                                }
                            }
                            else
                            {
                                reader.Skip(elementLength);
                            }
                        }

                        tag = reader.ReadTag();
                        if (tag != DerReader.TagExplicit)
                        {
                            throw new InvalidDataException();
                        }

                        // The explicit wrapper's length is read but not checked; the OCTET STRING
                        // inside it fixes how much is read.
                        reader.ReadLength();

                        tag = reader.ReadTag();
                        if (tag != DerReader.TagOctetString)
                        {
                            throw new InvalidDataException();
                        }

                        contentLength = reader.ReadLength();

                        XmlDocument document = new XmlDocument();
                        document.PreserveWhitespace = true;
                        document.XmlResolver = null;
                        // LimitedStream stops the XML parser at the end of the octet string
                        // content, so bytes after it are not parsed.
                        document.Load(new LimitedStream(stream, contentLength));

                        if (!JournalDecoder.IsProductDocument(document, 품종))
                        {
                            // A product mismatch only fails the load when both product and serial
                            // were given; otherwise the document is returned as it is.
                            if (!string.IsNullOrEmpty(품종) && !string.IsNullOrEmpty(일련번호))
                            {
                                throw JournalDecoder.InvalidException;
                            }
                        }

                        return document;
                    }
                    finally
                    {
                        // Only a stream created here by decryption is closed here; file is closed
                        // by its using block.
                        if (!ReferenceEquals(stream, file))
                        {
                            stream.Close();
                            stream.Dispose();
                        }
                    }
                }
            }
            catch
            {
                // Every failure in this method, InvalidException included, reaches the caller as
                // InvalidDataException.
                throw new InvalidDataException();
            }
        }

        /// <summary>
        /// Throws unless 남은길이 is non-zero and equals the number of bytes between the stream
        /// position and its end; the stream must support Length and Position.
        /// </summary>
        internal static void CheckRemaining(uint 남은길이, Stream 스트림)
        {
            if (남은길이 == 0 || 남은길이 != 스트림.Length - 스트림.Position)
            {
                throw new InvalidDataException();
            }
        }

        /// <summary>
        /// Returns true only when the root has the expected name, its first non-whitespace child is
        /// the header element, and that header's product element has text equal to 품종. A missing
        /// header or product element throws inside the try and gives false, and so does a null 품종.
        /// </summary>
        private static bool IsProductDocument(XmlDocument 대상, string 품종)
        {
            try
            {
                if (대상 == null)
                {
                    return false;
                }
                if (대상.DocumentElement == null)
                {
                    return false;
                }
                if (대상.DocumentElement.FirstChild == null)
                {
                    return false;
                }
                if (대상.DocumentElement.Name != StringTable.RootElementName())
                {
                    return false;
                }

                XmlNode header = JournalDecoder.GetHeader(대상);
                if (header.Name != StringTable.HeaderElementName())
                {
                    return false;
                }

                if (header[StringTable.ProductElementName()].InnerText != 품종)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        private static XmlNode GetHeader(XmlDocument 대상)
        {
            return FirstNonWhitespaceChild(대상.DocumentElement);
        }

        /// <summary>
        /// Only nodes of type Whitespace are skipped, so a leading comment or text node is returned
        /// as the header and then fails the name check.
        /// </summary>
        private static XmlNode FirstNonWhitespaceChild(XmlElement 대상)
        {
            foreach (XmlNode child in 대상)
            {
                if (child.NodeType != XmlNodeType.Whitespace)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// 암호화된 파일을 복호화함
        /// </summary>
        /// <param name="대상">암호화된 파일 경로</param>
        /// <param name="파일이름">원본 파일 이름</param>
        /// <returns>복호화된 바이트 스트림</returns>
        private static Stream OpenDecrypted(string 대상, string 파일이름)
        {
            // The empty name is passed along; DeriveKey takes the key material from the file name
            // of 대상 alone.
            byte[] key = JournalDecoder.DeriveKey(대상, 파일이름);

            return JournalDecoder.Decrypt(대상, key);
        }

        /// <summary>
        /// 파일의 복호화 키를 반환함
        /// </summary>
        /// <param name="대상">암호화된 파일 경로</param>
        /// <param name="파일이름">원본 파일 이름</param>
        /// <param name="일련번호">지정된 일련번호</param>
        /// <returns>복호화 키</returns>
        internal static byte[] GetKey(string 대상, string 파일이름, string 일련번호)
        {
            // 파일이름 and 일련번호 must be non-empty and the serial must be valid; the returned key is
            // still derived from 대상, since DeriveKey replaces its second argument with the
            // file-name part.
            if (string.IsNullOrEmpty(파일이름) || string.IsNullOrEmpty(일련번호) || !JournalDecoder.IsValidSerial(일련번호, JournalDecoder.ProductCode, JournalDecoder.ExtraProductCode))
            {
                throw JournalDecoder.InvalidException;
            }

            return JournalDecoder.DeriveKey(대상, 일련번호);
        }

        /// <summary>
        /// 암호화된 데이터 바이트 스트림을 복호화함
        /// </summary>
        /// <param name="원본스트림">암호화된 데이터 바이트 스트림</param>
        /// <param name="키">복호화 키</param>
        /// <returns>복호화된 바이트 스트림</returns>
        internal static Stream Decrypt(Stream 원본스트림, byte[] 키)
        {
            return Xor(ReadAll(원본스트림), 키);
        }

        private static byte[] ReadAll(Stream 원본스트림)
        {
            // Streams of zero length or above 4194304 bytes (4 MiB) give null.
            if (원본스트림.Length > 4194304L || 원본스트림.Length <= 0L)
            {
                return null;
            }

            byte[] buffer = new byte[원본스트림.Length];
            원본스트림.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// 암호화된 파일 바이트 스트림을 복호화함
        /// </summary>
        /// <param name="대상">암호화된 파일 경로</param>
        /// <param name="키">복호화 키</param>
        /// <returns>복호화된 바이트 스트림</returns>
        internal static Stream Decrypt(string 대상, byte[] 키)
        {
            return JournalDecoder.Xor(ReadFile(대상), 키);
        }

        private static byte[] ReadFile(string 대상)
        {
            byte[] buffer;
            // FileShare.Read lets other readers keep the file open meanwhile; a file above 4 MiB
            // gives null, and an empty file gives an empty array.
            using (FileStream file = new FileStream(대상, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (file.Length > 4194304L || file.Length < 0L)
                {
                    return null;
                }
                buffer = new byte[file.Length];
                file.Read(buffer, 0, buffer.Length);
                file.Close();
            }

            return buffer;
        }

        /// <summary>
        /// 복호화된 데이터 바이트 스트림을 반환함
        /// </summary>
        /// <param name="원본데이터">암호화된 데이터 바이트 배열</param>
        /// <param name="키">복호화 키</param>
        /// <returns>복호화된 바이트 스트림</returns>
        private static Stream Xor(byte[] 원본데이터, byte[] 키)
        {
            // The key is XORed over the data in repeating blocks of its length, changing the array
            // in place; with a 32-byte key, data byte 40 is XORed with key byte 8. Because XOR
            // undoes itself, the same step both encrypts and decrypts.
            for (int offset = 0; offset < 원본데이터.Length; offset += 키.Length)
            {
                for (int index = 0; index < 키.Length; ++index)
                {
                    if (offset + index >= 원본데이터.Length)
                    {
                        break;
                    }
                    원본데이터[offset + index] = (byte)(키[index] ^ 원본데이터[offset + index]);
                }
            }

            // The stream wraps the same array, is not writable, and starts at position 0.
            return new MemoryStream(원본데이터, false);
        }

        private static byte[] DeriveKey(string 대상, string 일련번호)
        {
            string name = Path.GetFileNameWithoutExtension(대상);

            // Only the part of the file name after its last '_' is used: "log_AB12.xml" gives
            // "AB12", and a name without '_' is used whole, because LastIndexOf returns -1.
            일련번호 = name.Substring(name.LastIndexOf('_') + 1);
            string source = String.Format(StringTable.KeyFormat(), StringTable.KeyPrefix(), 일련번호, StringTable.KeySuffix());

            // The formatted string is hashed as UTF-8 with SHA-256, so every key is 32 bytes long.
            return JournalDecoder.CreateHash().ComputeHash(Encoding.UTF8.GetBytes(source));
        }

        private static HashAlgorithm CreateHash()
        {
            return SHA256.Create();
        }

        /// <summary>
        /// Seeks back to 시작위치 so the caller reads the stream from where it began; a stream that
        /// cannot seek is replaced by a read-only view of the first 길이 bytes of 내용.
        /// </summary>
        private static Stream Rewind(Stream 스트림, byte[] 내용, long 시작위치, int 길이)
        {
            try
            {
                스트림.Seek(시작위치, SeekOrigin.Begin);

                return 스트림;
            }
            catch (NotSupportedException)
            {
                return new MemoryStream(내용, 0, 길이, false);
            }
        }

        /// <summary>
        /// Reads the rest of the stream as UTF-8 text and, if it starts with the XML header,
        /// appends closing tags for opening tags that have no matching closing tag after them. When
        /// nothing is added, the original bytes are returned through Rewind.
        /// </summary>
        private static Stream CloseOpenTags(Stream 스트림)
        {
            if (스트림 == null)
            {
                return 스트림;
            }

            long start = 스트림.Position;

            int count = (int)(스트림.Length - start);

            // The buffer keeps 1024 spare bytes past the content, and the appended closing tags
            // must fit in them.
            byte[] buffer = new byte[count + 1024];

            count = 스트림.Read(buffer, 0, count);

            string text = Encoding.UTF8.GetString(buffer, 0, count);

            if (!text.StartsWith(StringTable.XmlHeader()))
            {
                return JournalDecoder.Rewind(스트림, buffer, start, count); // 머리글로 시작하지 않으면 원본 그대로 사용
            }

            MatchCollection matches = Regex.Matches(text, StringTable.OpenTagPattern());

            if (matches == null || matches.Count < 1)
            {
                return JournalDecoder.Rewind(스트림, buffer, start, count);
            }

            StringBuilder closing = new StringBuilder(1024);

            foreach (Match match in matches)
            {
                string closingTag = JournalDecoder.GetClosingTag(text, match);
                // The closing tag is searched for from the opening tag's position onward, so a
                // matching closing tag anywhere later counts as closed.
                if (!string.IsNullOrEmpty(closingTag) && text.IndexOf(closingTag, match.Index) < 0) // 닫힌 태그 생성됐는데 닫힌 태그 없을 경우 더함
                {
                    // Inserting at the front reverses the order, so tags opened later are closed
                    // first: an unclosed a followed by an unclosed b gives b's closing tag before
                    // a's.
                    closing.Insert(0, closingTag);
                }
            }

            if (closing.Length < 1)
            {
                return JournalDecoder.Rewind(스트림, buffer, start, count);
            }

            string closingText = closing.ToString();
            // The closing tags are encoded straight after the content, inside the same buffer.
            Encoding.UTF8.GetBytes(closingText, 0, closingText.Length, buffer, count);
            // The source stream is closed here because the caller only receives the new
            // MemoryStream.
            스트림.Close();
            스트림.Dispose();

            return new MemoryStream(buffer, 0, count + closingText.Length, false);
        }

        /// <summary>
        /// Builds the closing tag for the opening tag at 성분.Index, reading up to the next '&gt;'.
        /// It returns null when there is no '&gt;', for self-closing tags, and when the character
        /// after '&lt;' is not an ASCII letter.
        /// </summary>
        private static string GetClosingTag(string 대상, Match 성분)
        {
            int start = 성분.Index;
            int end = 대상.IndexOf('>', start);
            if (end < 0)
            {
                return null;
            }

            string tag = 대상.Substring(start, end - start + 1);
            if (tag.Length < 2 || tag.EndsWith("/>"))
            {
                return null;
            }

            char first = tag[1]; // <성분...
            // The range test rejects '?', '!' and '/', so the XML declaration, comments and
            // closing tags give null, as do the characters '[' to '`' that lie between 'Z' and
            // 'a'.
            if (first < 'A' || first > 'z' || (first < 'a' && first > 'Z'))
            {
                return null;
            }

            // Without a space, the whole tag is reused with ClosingTagMark inserted after '<'.
            // With a space, the name runs up to the first space, so <item id="3"> gives the name
            // "item".
            end = tag.IndexOf(' ');
            if (end < 0)
            {
                return tag.Insert(1, StringTable.ClosingTagMark());
            }
            else
            {
                return StringTable.ClosingTagStart() + tag.Substring(1, end - 1) + StringTable.ClosingTagEnd();
            }
        }

        /// <summary>
        /// One shared exception instance is thrown for serial, decryption and product failures.
        /// </summary>
        private static readonly ApplicationException InvalidException = new ApplicationException("[MT-ICE-006]\t암호화되지 않았거나 암호가 잘못되었음");

        /// <summary>
        /// Per-position weights for the serial checksum, indexed by character position.
        /// </summary>
        private static readonly int[] Weights = { 10, 2, 5, 12, 7, 31, 6, 9, 45 };

        /// <summary>
        /// Queue entry for Indent, pairing a node with its depth below the root.
        /// </summary>
        private struct IndentEntry
        {
            public readonly int Depth;
            public readonly XmlNode Node;

            public IndentEntry(int 깊이, XmlNode 대상)
            {
                this.Depth = 깊이;
                this.Node = 대상;
            }

            public override string ToString()
            {
                return string.Format(StringTable.EntryFormat(), Depth, Node?.NodeType, Node?.Name);
            }
        }
    }
}
