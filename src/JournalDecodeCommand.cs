namespace JournalDecode {
    using System;
    internal class JournalDecodeCommand {
        private static bool usageShown;
        private static bool errorOccurred;
        private static bool skipUpToDate;
        private static string outputDirectory;
        private static License filter;
        private static string decodeParameter1;
        private static string decodeParameter2;
        private enum OutputKind {
            Text,
            Binary,
        }
        private static string NormalizeFilter(string value, bool forceUpper) {
            if (string.IsNullOrEmpty(value)) {
                return value;
            }
            if (forceUpper || value.ToLower() == value) {
                return value.ToUpper().Replace(',', '|');
            }
            return value.Replace(',', '|');
        }
        internal static void Main(string[] args) {
            bool recursive = false;
            bool rawMode = false;
            bool? decodeText = null;
            System.Collections.Generic.List<System.IO.DirectoryInfo> pending = new System.Collections.Generic.List<System.IO.DirectoryInfo>(15);
            usageShown = false;
            errorOccurred = false;
            skipUpToDate = false;
            outputDirectory = null;
            filter = null;
            bool noPause = false;
            if (args.Length == 0) {
                ShowUsage();
            }
            for (int index = 0; index < args.Length; index++) {
                try {
                    if (string.IsNullOrEmpty(args[index])) {
                        continue;
                    }
                    string option = args[index].ToLower();
                    if (option == StringTable.Text44() || option == StringTable.Text45() || option == StringTable.Text46() || option == StringTable.Text47()
                        || option == StringTable.Text48() || option == StringTable.Text49() || option == StringTable.Text50() || option == StringTable.Text51()) {
                        index++;
                        if (index < args.Length) {
                            outputDirectory = args[index];
                        }
                        continue;
                    }
                    if (option == StringTable.Text52() || option == StringTable.Text53() || option == StringTable.Text54() || option == StringTable.Text55()
                        || option == StringTable.Text56()) {
                        skipUpToDate = true;
                        continue;
                    }
                    if (option == StringTable.Text57() || option == StringTable.Text58() || option == StringTable.Text59() || option == StringTable.Text60()
                        || option == StringTable.Text61() || option == StringTable.Text62() || option == StringTable.Text63()) {
                        ShowUsage();
                        continue;
                    }
                    if (option == StringTable.Text64() || option == StringTable.Text65() || option == StringTable.Text66() || option == StringTable.Text67()
                        || option == StringTable.Text68() || option == StringTable.Text69() || option == StringTable.Text70() || option == StringTable.Text71()
                        || option == StringTable.Text72() || option == StringTable.Text73() || option == StringTable.Text74()) {
                        if (filter == null) {
                            filter = new License();
                        }
                        index++;
                        if (index < args.Length) {
                            filter.ShownElements = NormalizeFilter(args[index], true);
                        }
                        continue;
                    }
                    if (option == StringTable.Text75() || option == StringTable.Text76() || option == StringTable.Text77() || option == StringTable.Text78()
                        || option == StringTable.Text79() || option == StringTable.Text80() || option == StringTable.Text81() || option == StringTable.Text82()
                        || option == StringTable.Text83() || option == StringTable.Text84() || option == StringTable.Text85()) {
                        if (filter == null) {
                            filter = new License();
                        }
                        index++;
                        if (index < args.Length) {
                            filter.HiddenElements = NormalizeFilter(args[index], false);
                        }
                        continue;
                    }
                    if (option == StringTable.Text86() || option == StringTable.Text87() || option == StringTable.Text88() || option == StringTable.Text89()
                        || option == StringTable.Text90()) {
                        recursive = true;
                        continue;
                    }
                    if (option == StringTable.Text91() || option == StringTable.Text92()) {
                        index++;
                        if (index < args.Length) {
                            decodeParameter1 = args[index];
                        }
                        continue;
                    }
                    if (option == StringTable.Text93() || option == StringTable.Text94()) {
                        index++;
                        if (index < args.Length) {
                            decodeParameter2 = args[index];
                        }
                        continue;
                    }
                    if (option == StringTable.Text95() || option == StringTable.Text96() || option == StringTable.Text97()) {
                        decodeText = true;
                        continue;
                    }
                    if (option == StringTable.Text98() || option == StringTable.Text99() || option == StringTable.Text100()) {
                        rawMode = true;
                        continue;
                    }
                    if (option == StringTable.Text101() || option == StringTable.Text102() || option == StringTable.Text103()) {
                        errorOccurred = true;
                        continue;
                    }
                    if (option == StringTable.Text104() || option == StringTable.Text105() || option == StringTable.Text106()) {
                        noPause = true;
                        continue;
                    }
                    if (!System.IO.File.Exists(args[index])) {
                        string directory, pattern;
                        PathAnalyzer.Analyze(args[index], out directory, out pattern);
                        System.IO.DirectoryInfo root = new System.IO.DirectoryInfo(directory);
                        pending.Clear();
                        pending.Add(root);
                        while (pending.Count > 0) {
                            System.IO.DirectoryInfo current = pending[0];
                            pending.RemoveAt(0);
                            foreach (System.IO.FileInfo file in current.GetFiles(pattern)) {
                                ProcessFile(file.FullName, decodeText, rawMode);
                            }
                            if (recursive) {
                                pending.AddRange(current.GetDirectories(StringTable.Text2()));
                            }
                        }
                    } else {
                        ProcessFile(args[index], decodeText, rawMode);
                    }
                } catch (Exception ex) {
                    errorOccurred = true;
                    Console.WriteLine();
                    Console.WriteLine(StringTable.Text107());
                    Console.WriteLine(ex.Message);
                    Console.WriteLine();
                }
            }
            if (errorOccurred && !noPause) {
                Console.WriteLine(StringTable.Text108());
                Console.ReadKey(true);
            }
        }
        private static void ProcessFile(string path, bool? decodeText, bool rawMode) {
            Console.WriteLine(StringTable.Text109(), path);
            Console.Out.Flush();
            if (rawMode) {
                if (string.Equals(System.IO.Path.GetExtension(path), StringTable.PackageExtension(), StringComparison.CurrentCultureIgnoreCase)) {
                    if (DecodeFile(path, OutputKind.Binary)) {
                        return;
                    }
                } else {
                    decodeText = true;
                }
            } else if (!decodeText.HasValue) {
                decodeText = true;
            }
            if (decodeText == true) {
                DecodeFile(path, OutputKind.Text);
            }
        }
        private static bool DecodeFile(string path, OutputKind kind) {
            bool outputCreated = false;
            string outputPath = null;
            bool failed;
            try {
                string extension = System.IO.Path.GetExtension(path);
                bool isJournal = string.Equals(extension, StringTable.PackageExtension(), StringComparison.CurrentCultureIgnoreCase);
                if (string.IsNullOrEmpty(outputDirectory)) {
                    outputPath = System.IO.Path.ChangeExtension(path, StringTable.Text110() + extension);
                } else {
                    outputPath = System.IO.Path.Combine(outputDirectory, System.IO.Path.GetFileName(path));
                }
                if (isJournal && kind != OutputKind.Binary) {
                    if (string.IsNullOrEmpty(extension)) {
                        outputPath += StringTable.Text111();
                    } else {
                        outputPath = System.IO.Path.ChangeExtension(outputPath, StringTable.Text111());
                    }
                }
                if (skipUpToDate && System.IO.File.Exists(outputPath)) {
                    System.IO.FileInfo outputInfo = new System.IO.FileInfo(outputPath);
                    System.IO.FileInfo inputInfo = new System.IO.FileInfo(path);
                    if (outputInfo.LastWriteTime > inputInfo.LastWriteTime) {
                        return false;
                    }
                }
                using (System.IO.FileStream output = new System.IO.FileStream(outputPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read)) {
                    outputCreated = true;
                    if (kind == OutputKind.Text) {
                        string text = JournalDecoder.Decode(path, decodeParameter1, decodeParameter2, filter);
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(output, new System.Text.UTF8Encoding(false))) {
                            writer.Write(text);
                            writer.Close();
                        }
                    } else if (kind == OutputKind.Binary) {
                        JournalDecoder.Decode(path, decodeParameter1, decodeParameter2, null);
                        byte[] data = JournalDecoder.GetKey(path, decodeParameter1, decodeParameter2);
                        using (System.IO.Stream stream = JournalDecoder.Decrypt(path, data)) {
                            byte[] buffer = new byte[stream.Length];
                            stream.Read(buffer, 0, buffer.Length);
                            output.Write(buffer, 0, buffer.Length);
                        }
                    }
                    output.Close();
                    outputCreated = false;
                    failed = false;
                }
            } catch (Exception ex) {
                failed = true;
                errorOccurred = true;
                Console.WriteLine();
                Console.WriteLine(StringTable.Text112());
                Console.WriteLine(ex.Message);
                Console.WriteLine(StringTable.Text112());
                Console.WriteLine();
                if (outputCreated && !string.IsNullOrEmpty(outputPath)) {
                    try {
                        System.IO.File.Delete(outputPath);
                    } catch {
                    }
                }
            }
            Console.Out.Flush();
            return failed;
        }
        private static void ShowUsage() {
            if (!usageShown) {
                Console.WriteLine(StringTable.Text113());
            }
            usageShown = true;
        }
    }
}
