using System.Text;
namespace JournalDecode
{
    internal class StringTable
    {
        internal static byte[] Data = { 204, 194, 196, 204, 221, 255, 205, 217, 202, 238, 193, 210, 205, 137, 142, 139, 144, 231, 230, 145, 129, 158, 134, 135, 155, 155, 235, 239, 153, 141, 233, 158, 163, 163, 183, 180, 161, 166, 182, 169, 179, 172, 168, 218, 216, 168, 190, 217, 176, 199, 176, 196, 181, 182, 180, 162, 175, 200, 191, 205, 205, 202, 189, 186, 208, 209, 192, 178, 175, 194, 182, 140, 207, 153, 189, 186, 184, 200, 222, 207, 167, 209, 209, 209, 193, 194, 211, 212, 200, 201, 172, 170, 222, 172, 181, 216, 144, 170, 229, 179, 147, 148, 146, 226, 248, 233, 156, 233, 155, 237, 237, 237, 229, 230, 131, 133, 133, 131, 129, 128, 251, 136, 255, 249, 141, 150, 249, 143, 75, 6, 82, 116, 117, 113, 3, 23, 126, 9, 124, 9, 123, 13, 13, 13, 5, 26, 4, 3, 4, 22, 24, 99, 26, 104, 113, 28, 108, 86, 25, 79, 87, 80, 86, 38, 52, 82, 38, 36, 38, 43, 91, 64, 43, 93, 101, 40, 96, 70, 67, 52, 95, 50, 70, 124, 63, 105, 77, 58, 63, 75, 60, 61, 49, 53, 71, 83, 50, 65, 64, 49, 74, 63, 73, 60, 77, 78, 76, 90, 71, 32, 84, 37, 87, 34, 85, 89, 67, 91, 74, 85, 68, 12, 68, 8, 49, 122, 53, 12, 2, 12, 3, 0, 106, 113, 113, 97, 104, 55, 115, 39, 122, 62, 54, 58, 49, 59, 53, 51, 53, 110, 114, 36, 34, 49, 121, 100, 156, 137, 151, 151, 142, 202, 194, 206, 205, 199, 201, 207, 193, 154, 134, 208, 206, 221, 149, 129, 156, 159, 131, 131, 184, 190, 243, 252, 245, 227, 230, 250, 221, 216, 196, 198, 192, 206, 220, 195, 249, 179, 253, 250, 183, 250, 255, 183, 231, 170, 171, 161, 173, 175, 170, 161, 173, 235, 253, 253, 170, 184, 171, 189, 177, 138, 197, 147, 179, 208, 214, 196, 221, 184, 129, 204, 156, 186, 206, 205, 197, 218, 215, 198, 214, 164, 157, 208, 136, 174, 207, 203, 223, 200, 175, 148, 231, 177, 149, 227, 240, 230, 227, 243, 254, 236, 254, 137, 175, 165, 7, 100, 169, 251, 190, 26, 127, 181, 176, 241, 242, 165, 177, 182, 175, 247, 188, 188, 72, 232, 137, 90, 79, 65, 12, 64, 71, 68, 65, 69, 73, 83, 80, 5, 91, 65, 87, 87, 81, 76, 255, 144, 70, 240, 131, 90, 24, 101, 103, 103, 66, 88, 64, 77, 90, 92, 79, 89, 81, 65, 83, 83, 122, 40, 43, 42, 117, 54, 119, 54, 113, 106, 104, 48, 125, 102, 100, 60, 59, 120, 97, 97, 69, 4, 29, 29, 30, 26, 24, 64, 13, 22, 20, 17, 19, 19, 73, 72, 21, 14, 12, 9, 11, 11, 83, 8, 95, 6, 95, 4, 6, 19, 21, 1, 47, 102, 61, 57, 42, 46, 56, 40, 111, 110, 53, 49, 34, 38, 48, 32, 119, 100, 119, 102, 115, 55, 115, 53, 125, 59, 53, 61, 38, 122, 60, 48, 198, 219, 133, 132, 198, 202, 192, 221, 141, 207, 201, 142, 202, 194, 197, 211, 223, 148, 212, 220, 223, 201, 217, 212, 198, 214, 221, 158, 218, 210, 213, 195, 239, 226, 252, 236, 227, 252, 161, 225, 235, 174, 236, 228, 231, 241, 225, 168, 246, 254, 249, 239, 251, 246, 232, 248, 255, 190, 252, 244, 247, 225, 241, 252, 158, 142, 133, 154, 195, 194, 128, 136, 131, 149, 133, 204, 203, 139, 129, 132, 140, 158, 145, 141, 155, 146, 209, 208, 158, 150, 145, 135, 147, 158, 128, 144, 167, 184, 231, 187, 167, 224, 190, 168, 175, 172, 182, 164, 233, 181, 161, 168, 181, 173, 189, 176, 170, 186, 177, 242, 160, 182, 189, 190, 160, 178, 189, 161, 79, 70, 91, 4, 92, 70, 1, 95, 71, 78, 79, 87, 67, 10, 86, 64, 87, 84, 78, 92, 87, 75, 89, 80, 31, 65, 85, 92, 89, 65, 81, 92, 126, 110, 101, 122, 35, 34, 126, 104, 111, 108, 118, 100, 43, 42, 118, 96, 119, 116, 110, 124, 119, 107, 121, 112, 63, 62, 98, 116, 123, 120, 98, 112, 3, 31, 13, 4, 29, 66, 30, 66, 16, 76, 18, 4, 5, 18, 22, 22, 19, 13, 29, 84, 12, 26, 31, 8, 0, 0, 25, 7, 19, 90, 89, 7, 47, 40, 61, 59, 61, 38, 58, 40, 111, 34, 48, 110, 39, 55, 105, 54, 52, 116, 43, 55, 115, 39, 49, 49, 125, 43, 61, 61, 123, 122, 44, 56, 198, 134, 216, 158, 204, 128, 220, 154, 192, 142, 141, 209, 145, 197, 139, 210, 219, 210, 204, 148, 201, 222, 213, 201, 159, 158, 199, 208, 223, 195, 155, 219, 229, 252, 233, 224, 250, 162, 226, 226, 245, 226, 233, 245, 171, 170, 234, 234, 237, 250, 241, 237, 180, 181, 182, 183, 184, 185, 186, 187, 188, 189, 190, 191, 192, 193, 194, 195, 196, 197, 198, 199, 200, 179, 146, 132, 149, 148, 196, 132, 148, 130, 216, 146, 155, 134, 220, 137, 157, 211, 147, 158, 152, 131, 157, 155, 191, 174, 142, 160, 162, 170, 246, 237, 185, 243, 189, 239, 162, 162, 167, 235, 162, 182, 180, 244, 243, 242, 241, 240, 255, 254, 253, 252, 251, 250, 249, 248, 7, 6, 5, 4, 3, 2, 1, 0, 47, 41, 45, 43, 115, 84, 69, 66, 95, 1, 53, 51, 30, 31, 118, 82, 71, 65, 94, 80, 90, 115, 81, 86, 101, 111, 109, 74, 99, 107, 83, 69, 87, 45, 101, 121, 99, 39, 43, 100, 106, 59, 89, 73, 65, 81, 73, 80, 50, 60, 99, 127, 54, 68, 81, 71, 53, 37, 61, 36, 78, 52, 67, 2, 18, 23, 9, 14, 8, 20, 57, 69, 85, 20, 88, 22, 11, 11, 12, 8, 6, 83, 29, 16, 5, 28, 121, 127, 71, 65, 31, 33, 43, 61, 41, 119, 79, 73, 96, 97, 7, 23, 27, 11, 15, 22, 120, 121, 115, 127, 53, 46, 114, 18, 0, 113, 56, 34, 57, 55, 207, 217, 165, 163, 142, 143, 255, 232, 240, 252, 238, 244, 235, 135, 137, 133, 211, 200, 152, 202, 219, 205, 213, 220, 222, 147, 222, 196, 219, 213, 209, 199, 170, 228, 238, 169, 207, 202, 201, 173, 170, 237, 239, 245, 166, 228, 229, 246, 242, 187, 234, 252, 249, 246, 239, 233, 247, 225, 185, 156, 156, 183, 180, 250, 159, 159, 152, 156, 154, 207, 204, 192, 194, 138, 147, 193, 137, 146, 144, 149, 143, 143, 136, 152, 138, 151, 220, 155, 157, 129, 208, 149, 147, 148, 155, 145, 175, 175, 232, 163, 161, 186, 190, 163, 163, 175, 224, 167, 175, 171, 161, 182, 250, 243, 189, 247, 254, 184, 242, 253, 245, 144, 234, 141, 188, 184, 161, 167, 68, 74, 68, 117, 9, 6, 33, 39, 2, 3, 77, 64, 85, 76, 4, 5, 26, 27, 21, 25, 87, 76, 28, 78, 93, 70, 66, 82, 83, 23, 68, 84, 126, 99, 40, 104, 96, 107, 44, 96, 99, 112, 107, 33, 105, 97, 36, 118, 117, 110, 106, 122, 123, 63, 122, 116, 126, 118, 99, 49, 62, 114, 58, 53, 13, 69, 72, 78, 43, 85, 48, 71, 76, 27, 13, 13, 65, 78, 105, 111, 119, 113, 57, 15, 31, 22, 16, 28, 16, 31, 21, 81, 25, 7, 0, 28, 37, 37, 59, 115, 67, 69, 108, 109, 109, 49, 96, 97, 102, 103, 100, 101, 119, 123, 42, 60, 61, 42, 46, 46, 59, 37, 53, 113, 59, 56, 48, 48, 145, 139, 219, 204, 207, 221, 207, 197, 130, 194, 204, 210, 201, 135, 215, 208, 216, 223, 209, 203, 219, 220, 200, 210, 192, 218, 213, 194, 150, 209, 219, 199, 170, 236, 225, 255, 235, 225, 172, 235, 235, 239, 229, 161, 235, 230, 247, 238, 151, 145, 184, 185, 177, 234, 188, 189, 178, 179, 176, 177, 187, 183, 225, 229, 142, 138, 156, 140, 206, 130, 131, 137, 135, 216, 192, 133, 131, 132, 139, 129, 159, 219, 151, 151, 146, 134, 220, 147, 151, 132, 208, 151, 159, 155, 145, 134, 199, 193, 232, 233, 225, 163, 169, 172, 180, 166, 224, 225, 160, 168, 168, 169, 181, 172, 189, 189, 254, 189, 165, 253, 188, 188, 180, 180, 246, 185, 181, 184, 79, 88, 19, 9, 66, 74, 77, 91, 71, 3, 79, 79, 74, 94, 4, 86, 74, 94, 91, 80, 88, 86, 95, 29, 92, 92, 84, 84, 69, 58, 62, 21, 42, 43, 40, 41, 46, 47, 44, 45, 34, 43, 101, 47, 38, 96, 42, 37, 61, 52, 116, 124, 127, 105, 121, 61, 119, 101, 100, 61, 122, 120, 122, 50, 74, 7, 13, 8, 24, 10, 31, 77, 13, 13, 12, 24, 70, 34, 50, 49, 90, 26, 22, 29, 94, 51, 51, 51, 82, 1, 31, 30, 2, 87, 26, 26, 46, 46, 59, 96, 67, 69, 108, 109, 109, 49, 37, 44, 41, 49, 33, 101, 60, 52, 52, 53, 49, 40, 57, 57, 114, 49, 41, 113, 46, 39, 53, 33, 194, 140, 219, 146, 142, 221, 201, 192, 205, 213, 197, 129, 200, 200, 192, 192, 201, 155, 217, 218, 221, 208, 206, 217, 219, 221, 215, 145, 194, 216, 148, 210, 227, 253, 237, 231, 174, 247, 252, 236, 246, 235, 167, 242, 139, 141, 164, 165, 186, 187, 184, 185, 190, 191, 188, 189, 186, 246, 190, 177, 241, 185, 180, 178, 197, 153, 141, 132, 129, 153, 137, 205, 205, 204, 136, 146, 142, 203, 203, 202, 158, 143, 139, 222, 222, 141, 153, 144, 157, 133, 149, 130, 214, 150, 152, 153, 234, 131, 155, 129, 238, 174, 162, 169, 226, 135, 148, 146, 230, 169, 171, 161, 191, 168, 213, 211, 254, 255, 243, 165, 191, 191, 240, 241, 246, 247, 249, 245, 69, 94, 92, 89, 91, 91, 12, 75, 75, 79, 69, 1, 81, 78, 72, 73, 26, 89, 93, 25, 87, 81, 28, 101, 127, 127, 16, 87, 89, 69, 89, 84, 126, 43, 32, 109, 107, 105, 109, 120, 110, 119, 32, 108, 105, 99, 97, 44, 23, 17, 56, 57, 49, 111, 43, 127, 50, 51, 48, 49, 59, 55, 123, 96, 30, 27, 29, 29, 78, 9, 5, 1, 7, 67, 23, 8, 10, 11, 68, 7, 31, 91, 17, 23, 94, 15, 75, 31, 82, 21, 31, 3, 27, 22, 0, 85, 98, 62, 59, 44, 42, 111, 35, 35, 46, 58, 96, 39, 41, 53, 100, 53, 109, 57, 120, 42, 49, 42, 46, 62, 55, 115, 54, 56, 58, 50, 39, 124, 167, 161, 165, 163, 146, 212, 156, 208, 156, 131, 251, 218, 151, 218, 136, 133, 193, 137, 197, 228, 145, 144, 210, 206, 201, 131, 205, 145, 158, 204, 133, 200, 163 };
        internal static string[] Cache;
        static StringTable()
        {
            Cache = new string[118];
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i] = (byte)(Data[i] ^ i ^ 170);
            }
        }
        private static string Decode(int index, int offset, int count)
        {
            string text = Encoding.UTF8.GetString(Data, offset, count);
            Cache[index] = text;
            return text;
        }
        public static string Text0()
        {
            return Cache[0] ?? Decode(0, 0, 13);
        }
        public static string Text1()
        {
            return Cache[1] ?? Decode(1, 13, 1);
        }
        public static string SubdirectoryPattern()
        {
            return Cache[2] ?? Decode(2, 14, 3);
        }
        public static string Text3()
        {
            return Cache[3] ?? Decode(3, 17, 1);
        }
        public static string Text4()
        {
            return Cache[4] ?? Decode(4, 18, 20);
        }
        public static string Text5()
        {
            return Cache[5] ?? Decode(5, 38, 3);
        }
        public static string Text6()
        {
            return Cache[6] ?? Decode(6, 41, 22);
        }
        public static string ClosingTagMark()
        {
            return Cache[7] ?? Decode(7, 63, 1);
        }
        public static string Text8()
        {
            return Cache[8] ?? Decode(8, 64, 24);
        }
        public static string Text9()
        {
            return Cache[9] ?? Decode(9, 88, 2);
        }
        public static string Text10()
        {
            return Cache[10] ?? Decode(10, 90, 31);
        }
        public static string Text11()
        {
            return Cache[11] ?? Decode(11, 121, 1);
        }
        public static string Text12()
        {
            return Cache[12] ?? Decode(12, 122, 29);
        }
        public static string Text13()
        {
            return Cache[13] ?? Decode(13, 151, 18);
        }
        public static string Text14()
        {
            return Cache[14] ?? Decode(14, 169, 46);
        }
        public static string Text15()
        {
            return Cache[15] ?? Decode(15, 215, 3);
        }
        public static string Text16()
        {
            return Cache[16] ?? Decode(16, 218, 3);
        }
        public static string Text17()
        {
            return Cache[17] ?? Decode(17, 221, 6);
        }
        public static string SerialMask()
        {
            return Cache[18] ?? Decode(18, 227, 9);
        }
        public static string PackageExtension()
        {
            return Cache[19] ?? Decode(19, 236, 4);
        }
        public static string OutputSearch()
        {
            return Cache[20] ?? Decode(20, 240, 20);
        }
        public static string OutputReplacement()
        {
            return Cache[21] ?? Decode(21, 260, 20);
        }
        public static string Text22()
        {
            return Cache[22] ?? Decode(22, 280, 1);
        }
        public static string Text23()
        {
            return Cache[23] ?? Decode(23, 281, 1);
        }
        public static string Text24()
        {
            return Cache[24] ?? Decode(24, 282, 2);
        }
        public static string Text25()
        {
            return Cache[25] ?? Decode(25, 284, 2);
        }
        public static string RootElementName()
        {
            return Cache[26] ?? Decode(26, 286, 4);
        }
        public static string HeaderElementName()
        {
            return Cache[27] ?? Decode(27, 290, 3);
        }
        public static string ProductElementName()
        {
            return Cache[28] ?? Decode(28, 293, 3);
        }
        public static string KeyFormat()
        {
            return Cache[29] ?? Decode(29, 296, 9);
        }
        public static string KeyPrefix()
        {
            return Cache[30] ?? Decode(30, 305, 6);
        }
        public static string KeySuffix()
        {
            return Cache[31] ?? Decode(31, 311, 0);
        }
        public static string XmlHeader()
        {
            return Cache[32] ?? Decode(32, 311, 5);
        }
        public static string OpenTagPattern()
        {
            return Cache[33] ?? Decode(33, 316, 42);
        }
        public static string Text34()
        {
            return Cache[34] ?? Decode(34, 358, 2);
        }
        public static string ClosingTagStart()
        {
            return Cache[35] ?? Decode(35, 360, 2);
        }
        public static string ClosingTagEnd()
        {
            return Cache[36] ?? Decode(36, 362, 1);
        }
        public static string Text37()
        {
            return Cache[37] ?? Decode(37, 363, 50);
        }
        public static string DefaultItem1()
        {
            return Cache[38] ?? Decode(38, 413, 3);
        }
        public static string DefaultItem2()
        {
            return Cache[39] ?? Decode(39, 416, 3);
        }
        public static string DefaultItem3()
        {
            return Cache[40] ?? Decode(40, 419, 3);
        }
        public static string DefaultItem4()
        {
            return Cache[41] ?? Decode(41, 422, 3);
        }
        public static string DefaultItem5()
        {
            return Cache[42] ?? Decode(42, 425, 3);
        }
        public static string Text43()
        {
            return Cache[43] ?? Decode(43, 428, 3);
        }
        public static string OutputOption1()
        {
            return Cache[44] ?? Decode(44, 431, 2);
        }
        public static string OutputOption2()
        {
            return Cache[45] ?? Decode(45, 433, 2);
        }
        public static string OutputOption3()
        {
            return Cache[46] ?? Decode(46, 435, 4);
        }
        public static string OutputOption4()
        {
            return Cache[47] ?? Decode(47, 439, 4);
        }
        public static string OutputOption5()
        {
            return Cache[48] ?? Decode(48, 443, 5);
        }
        public static string OutputOption6()
        {
            return Cache[49] ?? Decode(49, 448, 7);
        }
        public static string OutputOption7()
        {
            return Cache[50] ?? Decode(50, 455, 7);
        }
        public static string OutputOption8()
        {
            return Cache[51] ?? Decode(51, 462, 8);
        }
        public static string UpdateOption1()
        {
            return Cache[52] ?? Decode(52, 470, 2);
        }
        public static string UpdateOption2()
        {
            return Cache[53] ?? Decode(53, 472, 2);
        }
        public static string UpdateOption3()
        {
            return Cache[54] ?? Decode(54, 474, 7);
        }
        public static string UpdateOption4()
        {
            return Cache[55] ?? Decode(55, 481, 7);
        }
        public static string UpdateOption5()
        {
            return Cache[56] ?? Decode(56, 488, 8);
        }
        public static string HelpOption1()
        {
            return Cache[57] ?? Decode(57, 496, 2);
        }
        public static string HelpOption2()
        {
            return Cache[58] ?? Decode(58, 498, 2);
        }
        public static string HelpOption3()
        {
            return Cache[59] ?? Decode(59, 500, 2);
        }
        public static string HelpOption4()
        {
            return Cache[60] ?? Decode(60, 502, 2);
        }
        public static string HelpOption5()
        {
            return Cache[61] ?? Decode(61, 504, 5);
        }
        public static string HelpOption6()
        {
            return Cache[62] ?? Decode(62, 509, 5);
        }
        public static string HelpOption7()
        {
            return Cache[63] ?? Decode(63, 514, 6);
        }
        public static string LeaveOption1()
        {
            return Cache[64] ?? Decode(64, 520, 3);
        }
        public static string LeaveOption2()
        {
            return Cache[65] ?? Decode(65, 523, 6);
        }
        public static string LeaveOption3()
        {
            return Cache[66] ?? Decode(66, 529, 10);
        }
        public static string LeaveOption4()
        {
            return Cache[67] ?? Decode(67, 539, 11);
        }
        public static string LeaveOption5()
        {
            return Cache[68] ?? Decode(68, 550, 3);
        }
        public static string LeaveOption6()
        {
            return Cache[69] ?? Decode(69, 553, 6);
        }
        public static string LeaveOption7()
        {
            return Cache[70] ?? Decode(70, 559, 10);
        }
        public static string LeaveOption8()
        {
            return Cache[71] ?? Decode(71, 569, 11);
        }
        public static string LeaveOption9()
        {
            return Cache[72] ?? Decode(72, 580, 7);
        }
        public static string LeaveOption10()
        {
            return Cache[73] ?? Decode(73, 587, 11);
        }
        public static string LeaveOption11()
        {
            return Cache[74] ?? Decode(74, 598, 12);
        }
        public static string RemoveOption1()
        {
            return Cache[75] ?? Decode(75, 610, 3);
        }
        public static string RemoveOption2()
        {
            return Cache[76] ?? Decode(76, 613, 7);
        }
        public static string RemoveOption3()
        {
            return Cache[77] ?? Decode(77, 620, 11);
        }
        public static string RemoveOption4()
        {
            return Cache[78] ?? Decode(78, 631, 12);
        }
        public static string RemoveOption5()
        {
            return Cache[79] ?? Decode(79, 643, 3);
        }
        public static string RemoveOption6()
        {
            return Cache[80] ?? Decode(80, 646, 7);
        }
        public static string RemoveOption7()
        {
            return Cache[81] ?? Decode(81, 653, 11);
        }
        public static string RemoveOption8()
        {
            return Cache[82] ?? Decode(82, 664, 12);
        }
        public static string RemoveOption9()
        {
            return Cache[83] ?? Decode(83, 676, 8);
        }
        public static string RemoveOption10()
        {
            return Cache[84] ?? Decode(84, 684, 12);
        }
        public static string RemoveOption11()
        {
            return Cache[85] ?? Decode(85, 696, 13);
        }
        public static string RecursiveOption1()
        {
            return Cache[86] ?? Decode(86, 709, 2);
        }
        public static string RecursiveOption2()
        {
            return Cache[87] ?? Decode(87, 711, 2);
        }
        public static string RecursiveOption3()
        {
            return Cache[88] ?? Decode(88, 713, 10);
        }
        public static string RecursiveOption4()
        {
            return Cache[89] ?? Decode(89, 723, 10);
        }
        public static string RecursiveOption5()
        {
            return Cache[90] ?? Decode(90, 733, 11);
        }
        public static string ApOption1()
        {
            return Cache[91] ?? Decode(91, 744, 3);
        }
        public static string ApOption2()
        {
            return Cache[92] ?? Decode(92, 747, 3);
        }
        public static string SerialOption1()
        {
            return Cache[93] ?? Decode(93, 750, 3);
        }
        public static string SerialOption2()
        {
            return Cache[94] ?? Decode(94, 753, 3);
        }
        public static string XmlOption1()
        {
            return Cache[95] ?? Decode(95, 756, 4);
        }
        public static string XmlOption2()
        {
            return Cache[96] ?? Decode(96, 760, 4);
        }
        public static string XmlOption3()
        {
            return Cache[97] ?? Decode(97, 764, 5);
        }
        public static string PackageOption1()
        {
            return Cache[98] ?? Decode(98, 769, 4);
        }
        public static string PackageOption2()
        {
            return Cache[99] ?? Decode(99, 773, 4);
        }
        public static string PackageOption3()
        {
            return Cache[100] ?? Decode(100, 777, 5);
        }
        public static string WaitOption1()
        {
            return Cache[101] ?? Decode(101, 782, 5);
        }
        public static string WaitOption2()
        {
            return Cache[102] ?? Decode(102, 787, 5);
        }
        public static string WaitOption3()
        {
            return Cache[103] ?? Decode(103, 792, 6);
        }
        public static string NoWaitOption1()
        {
            return Cache[104] ?? Decode(104, 798, 7);
        }
        public static string NoWaitOption2()
        {
            return Cache[105] ?? Decode(105, 805, 7);
        }
        public static string NoWaitOption3()
        {
            return Cache[106] ?? Decode(106, 812, 8);
        }
        public static string ErrorBanner()
        {
            return Cache[107] ?? Decode(107, 820, 21);
        }
        public static string KeyPrompt()
        {
            return Cache[108] ?? Decode(108, 841, 25);
        }
        public static string FileLineFormat()
        {
            return Cache[109] ?? Decode(109, 866, 9);
        }
        public static string OutputSuffix()
        {
            return Cache[110] ?? Decode(110, 875, 4);
        }
        public static string DecodedExtension()
        {
            return Cache[111] ?? Decode(111, 879, 4);
        }
        public static string ErrorSeparator()
        {
            return Cache[112] ?? Decode(112, 883, 21);
        }
        public static string Usage()
        {
            return Cache[113] ?? Decode(113, 904, 892);
        }
        public static string EntryFormat()
        {
            return Cache[114] ?? Decode(114, 1796, 16);
        }
        public static string NestedPathPrefix()
        {
            return Cache[115] ?? Decode(115, 1812, 2);
        }
        public static string Text116()
        {
            return Cache[116] ?? Decode(116, 1814, 2);
        }
        public static string ItemFormat()
        {
            return Cache[117] ?? Decode(117, 1816, 9);
        }
    }
}
