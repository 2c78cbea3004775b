using System.IO;

namespace JournalDecode
{
    /// <summary>
    /// DER 형식 데이터 스트림 분석 도구
    /// </summary>
    internal class DerReader
    {
        /// <summary>
        /// 태그 부호 (SEQUENCE)
        /// </summary>
        public const byte TagSequence = 0x30;

        /// <summary>
        /// 태그 부호 (OBJECT IDENTIFIER)
        /// </summary>
        public const byte TagObjectIdentifier = 0x06;

        /// <summary>
        /// 태그 부호 (OCTET STRING)
        /// </summary>
        public const byte TagOctetString = 0x04;

        /// <summary>
        /// 태그 부호 (EXPLICIT)
        /// </summary>
        public const byte TagExplicit = 0xA0;

        private readonly Stream stream;

        /// <summary>
        /// 데이터 스트림으로 초기화함
        /// </summary>
        /// <param name="스트림">데이터 스트림</param>
        public DerReader(Stream 스트림)
        {
            stream = 스트림;
        }

        private byte ReadRawByte()
        {
            int value = stream.ReadByte();
            if (value < 0 || value > 0xFF)
            {
                throw new IOException();
            }

            return (byte)value;
        }

        /// <summary>
        /// 데이터 스트림으로부터 태그 1 바이트를 읽음
        /// </summary>
        /// <returns>읽은 태그</returns>
        public byte ReadTag()
        {
            return this.ReadRawByte();
        }

        /// <summary>
        /// 데이터 스트림으로부터 길이 바이트를 읽음
        /// </summary>
        /// <returns>읽은 길이</returns>
        public uint ReadLength()
        {
            byte first = this.ReadRawByte();

            // 짧은 길이 형식 (Definite Short Form)
            if (first < 128)
            {
                return first;
            }

            // 긴 길이 형식 (Definite Long Form)
            int remaining = first & 0x7F;
            uint length = 0;
            for (; remaining > 0; --remaining)
            {
                if ((length & 0xFF000000) != 0)
                {
                    throw new InvalidDataException();
                }
                length <<= 8;
                length |= this.ReadRawByte();
            }

            return length;
        }

        /// <summary>
        /// 데이터 스트림에 대상 데이터 값이 있는지 확인함
        /// </summary>
        /// <param name="대상">대상 데이터 값</param>
        /// <returns>확인 결과</returns>
        public bool MatchObjectIdentifier(byte[] 대상)
        {
            if (this.ReadTag() != DerReader.TagObjectIdentifier)
            {
                throw new InvalidDataException();
            }

            uint length = this.ReadLength();
            if (대상.Length != length)
            {
                return false;
            }

            byte[] buffer = new byte[length];
            int read = stream.Read(buffer, 0, buffer.Length);
            if (read != length)
            {
                throw new InvalidDataException();
            }

            for (int index = 0; index < read; ++index)
            {
                if (buffer[index] != 대상[index])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 데이터 스트림으로부터 지정된 길이만큼 버림
        /// </summary>
        /// <param name="총길이">버릴 데이터 길이</param>
        internal void Skip(uint 총길이)
        {
            if (총길이 < 1)
            {
                return;
            }

            int chunk = (int)System.Math.Min(총길이, 2048u);
            byte[] buffer = new byte[chunk];
            while (총길이 > 0)
            {
                chunk = (int)System.Math.Min(총길이, 2048u);
                int read = stream.Read(buffer, 0, chunk);

                if (read != chunk)
                {
                    throw new IOException();
                }

                총길이 -= (uint)read;
            }
        }

        public static readonly byte[] SignedDataOid = { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x07, 0x02 };

        public static readonly byte[] DigestedDataOid = { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x07, 0x05 };
    }
}
