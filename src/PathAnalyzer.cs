using System;
using System.IO;

namespace JournalDecode
{
    /// <summary>
    /// 경로 문자열 분석 도구
    /// </summary>
    internal static class PathAnalyzer
    {
        /// <summary>
        /// 경로 문자열을 분석해 처리 상태와 경로 문자열을 반환함
        /// </summary>
        /// <param name="경로">경로 문자열</param>
        /// <param name="폴더">분석된 폴더 경로 문자열</param>
        /// <param name="파일">분석된 파일 경로 문자열</param>
        /// <returns>경로 문자열 분석 상태</returns>
        public static PathAnalyzer.PathKind Analyze(string 경로, out string 폴더, out string 파일)
        {
            if (경로 == null)
            {
                throw new ArgumentNullException("경로");
            }

            if (string.IsNullOrEmpty(경로))
            {
                폴더 = ".";
                파일 = "*.*";

                return PathAnalyzer.PathKind.None;
            }

            if (Directory.Exists(경로))
            {
                폴더 = 경로.Trim();
                파일 = "*.*";

                return PathAnalyzer.PathKind.Directory;
            }

            if (File.Exists(경로))
            {
                폴더 = ".";
                파일 = 경로;

                return PathAnalyzer.PathKind.File;
            }

            if (경로.Contains("*"))
            {
                int separatorIndex = 경로.LastIndexOfAny(new[] { '\\', '/' });
                폴더 = separatorIndex < 0 ? "." : 경로.Remove(separatorIndex == 0 || 경로[separatorIndex - 1] == ':' ? separatorIndex + 1 : separatorIndex); // 루트(\, E:\)는 구분자를 남김
                파일 = Path.GetFileName(경로);

                return PathAnalyzer.PathKind.Filter;
            }

            폴더 = ".";
            파일 = 경로;

            return PathAnalyzer.PathKind.Unverified;
        }

        /// <summary>
        /// 경로 문자열 분석 상태
        /// </summary>
        public enum PathKind
        {
            /// <summary>
            /// 입력 없음 (초기 상태)
            /// </summary>
            None = 0,
            /// <summary>
            /// 확인되지 않은 경로 문자열 입력 상태
            /// </summary>
            Unverified = 1,
            /// <summary>
            /// 디렉토리 경로 문자열 입력 상태
            /// </summary>
            Directory = 2,
            /// <summary>
            /// 파일 경로 문자열 입력 상태
            /// </summary>
            File = 3,
            /// <summary>
            /// 필터 형태 경로 문자열 입력 상태
            /// </summary>
            Filter = 4,
        }
    }
}
