using System.Text.RegularExpressions;

namespace JournalDecode
{
    /// <summary>
    /// 경로 패턴 문자열 편집 도구
    /// </summary>
    internal static class PatternQualifier
    {
        /// <summary>
        /// 경로 패턴 문자열에 식별자를 삽입함
        /// </summary>
        /// <param name="패턴">경로 패턴</param>
        /// <param name="식별자">삽입할 식별자</param>
        /// <returns>식별자가 삽입된 경로 패턴</returns>
        public static string AddPrefix(string 패턴, string 식별자)
        {
            // The innermost replacement runs first, and each later pattern sees the previous
            // output, so reordering changes results. For identifier x, "<abc>" becomes "x:<abc>".
            // Names starting with METADATA followed by a slash skip the fourth step.
            return Regex.Replace(
                        Regex.Replace(
                        Regex.Replace(
                        Regex.Replace(
                        Regex.Replace(
                        Regex.Replace(
                        Regex.Replace(패턴,
                        @"<[^<>\s/]+>", 식별자 + ":$0"),
                        @"<[^<>\s/]+/>", "(?:$0)?" + 식별자 + ":$0"),
                        @"</[^<>\s/]+>", "(?:$0)?" + 식별자 + ":$0"),
                        @"<(?!METADATA)[^<>\s/]+/", StringTable.NestedPathPrefix() + 식별자 + ":$0"),
                        @"</[^<>\s/]+/>", "(?:$0)?" + 식별자 + ":$0"),
                        @"/[^<>\s/]+(?=^|$)", 식별자 + ":$0"),
                        @"<[^<>\s/]+/[^<>\s/]+>", "(?:(?:$0)/)?" + 식별자 + ":$0");
        }
    }
}
