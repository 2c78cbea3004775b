using System;
using System.IO;

namespace JournalDecode
{
    /// <summary>
    /// 길이가 제한된 데이터 스트림
    /// </summary>
    internal class LimitedStream
        : Stream
    {
        private Stream baseStream;
        private uint limit;
        private uint position;
        private long origin;
        private Exception originError;

        /// <summary>
        /// 데이터 스트림으로 초기화함
        /// </summary>
        /// <param name="스트림">데이터 스트림</param>
        /// <param name="길이">제한 길이</param>
        public LimitedStream(Stream 스트림, uint 길이)
            : base()
        {
            this.baseStream = 스트림;
            limit = 길이;
            this.position = 0;

            try
            {
                origin = 스트림.Position;
            }
            catch (Exception error)
            {
                originError = error;
                origin = 0;
            }
        }

        /// <summary>
        /// 스트림에 접근할 수 있는지 확인함
        /// </summary>
        /// <returns><c>true</c> 일 경우 접근 가능</returns>
        public override bool CanRead
        {
            get
            {
                return baseStream.CanRead;
            }
        }

        /// <summary>
        /// 스트림을 검색할 수 있는지 확인함
        /// </summary>
        /// <returns><c>true</c> 일 경우 검색 가능</returns>
        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 스트림에 기록할 수 있는지 확인함
        /// </summary>
        /// <returns><c>true</c> 일 경우 기록 가능</returns>
        public override bool CanWrite
        {
            get
            {
                return baseStream.CanWrite;
            }
        }

        /// <summary>
        /// 스트림의 길이를 반환함
        /// </summary>
        /// <returns>지정된 길이</returns>
        public override long Length
        {
            get
            {
                if (limit > 0)
                {
                    return limit;
                }

                if (originError != null)
                {
                    throw originError;
                }

                return baseStream.Length - origin;
            }
        }

        /// <summary>
        /// 스트림의 읽고 쓸 위치를 나타내는 값을 반환/설정함
        /// </summary>
        /// <returns>현재 위치</returns>
        public override long Position
        {
            get
            {
                return position;
            }
            set
            {
                if (originError != null)
                {
                    throw originError;
                }

                if (value < 0 || (limit > 0 && value > limit))
                {
                    throw new ArgumentOutOfRangeException();
                }

                baseStream.Position = origin + value;

                position = (uint)value;
            }
        }

        /// <summary>
        /// 스트림의 모든 버퍼를 비우고 버퍼링된 모든 데이터를 기본 장치에 기록함
        /// </summary>
        public override void Flush()
        {
            baseStream.Flush();
        }

        /// <summary>
        /// 스트림에서 최대 지정된 개수 바이트까지 읽어들여 바이트 배열에 기록함
        /// </summary>
        /// <param name="버퍼">데이터 배열</param>
        /// <param name="오프셋">읽기를 시작할 버퍼의 오프셋</param>
        /// <param name="개수">읽을 바이트 수</param>
        /// <returns>버퍼에 읽어들인 총 바이트 수</returns>
        public override int Read(byte[] 버퍼, int 오프셋, int 개수)
        {
            if (개수 > 0 && limit > 0)
            {
                uint remaining = limit - position;

                if (remaining < (uint)개수)
                {
                    개수 = (int)remaining;
                }
            }

            int read = baseStream.Read(버퍼, 오프셋, 개수);

            if (read > 0)
            {
                position += (uint)read;
            }

            return read;
        }

        /// <summary>
        /// 현재 스트림 내의 위치를 지정된 값으로 설정함
        /// </summary>
        /// <param name="오프셋">참조 지점에 상대적인 바이트 오프셋</param>
        /// <param name="출처지점">바이트 오프셋의 참조 지점</param>
        /// <returns>스트림의 현재 위치</returns>
        public override long Seek(long 오프셋, SeekOrigin 출처지점)
        {
            if (originError != null)
            {
                throw originError;
            }

            long previous = baseStream.Position;
            try
            {
                long target;

                switch (출처지점)
                {
                    case SeekOrigin.Begin:
                        {
                            if (오프셋 < 0 || (limit > 0 && 오프셋 > limit))
                            {
                                throw new ArgumentOutOfRangeException();
                            }

                            target = baseStream.Seek(origin + 오프셋, 출처지점);

                            position = (uint)(target - origin);

                            return position;
                        }
                    case SeekOrigin.Current:
                        {
                            target = previous + 오프셋;

                            if (target < origin)
                            {
                                throw new ArgumentOutOfRangeException();
                            }

                            if (limit > 0 && target > (origin + limit))
                            {
                                throw new ArgumentOutOfRangeException();
                            }

                            target = baseStream.Seek(오프셋, 출처지점);

                            position = (uint)(target - origin);

                            return position;
                        }
                    case SeekOrigin.End:
                        {
                            target = origin + limit + 오프셋;

                            if (target < origin)
                            {
                                throw new ArgumentOutOfRangeException();
                            }

                            if (limit > 0)
                            {
                                if (오프셋 > 0)
                                {
                                    throw new ArgumentOutOfRangeException();
                                }

                                target = baseStream.Seek(target, SeekOrigin.Begin);
                            }
                            else
                            {
                                target = baseStream.Seek(오프셋, 출처지점);
                            }

                            position = (uint)(target - origin);

                            return position;
                        }
                    default:
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                }
            }
            catch (Exception)
            {
                try
                {
                    if (previous != baseStream.Position)
                    {
                        baseStream.Position = previous;
                    }
                }
                catch
                {
                }

                throw;
            }
        }

        /// <summary>
        /// 스트림의 길이를 지정된 값으로 설정함
        /// </summary>
        /// <param name="값">스트림의 원하는 길이</param>
        /// <exception cref="NotSupportedException">지원하지 않는 기능</exception>
        public override void SetLength(long 값)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 버퍼 내용을 스트림에 기록함
        /// </summary>
        /// <param name="버퍼">데이터 배열</param>
        /// <param name="오프셋">버퍼에서 바이트를 복사하기 시작할 바이트 오프셋</param>
        /// <param name="개수">쓸 바이트 수</param>
        public override void Write(byte[] 버퍼, int 오프셋, int 개수)
        {
            if (개수 > 0 && limit > 0)
            {
                uint remaining = limit - position;

                if (remaining < (uint)개수)
                {
                    개수 = (int)remaining;
                }
            }

            baseStream.Write(버퍼, 오프셋, 개수);

            position += (uint)개수;
        }
    }
}
