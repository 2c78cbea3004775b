namespace 물 {
    using System;
    internal class JournalDecodeCommand {
        private static bool usageShown;
        private static bool errorOccurred;
        private static bool skipUpToDate;
        private static string outputDirectory;
        private static 묍 filter;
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
        internal static void Run(string[] args) {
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
                    if (option == a.h.묱() || option == a.h.뭪() || option == a.h.뭡() || option == a.h.뭹()
                        || option == a.h.뭱() || option == a.h.뭽() || option == a.h.뭌() || option == a.h.뮁()) {
                        index++;
                        if (index < args.Length) {
                            outputDirectory = args[index];
                        }
                        continue;
                    }
                    if (option == a.h.묫() || option == a.h.뭲() || option == a.h.뭅() || option == a.h.묝()
                        || option == a.h.뭘()) {
                        skipUpToDate = true;
                        continue;
                    }
                    if (option == a.h.뭝() || option == a.h.무() || option == a.h.뭢() || option == a.h.뭃()
                        || option == a.h.묩() || option == a.h.뭍() || option == a.h.묉()) {
                        ShowUsage();
                        continue;
                    }
                    if (option == a.h.묯() || option == a.h.뭮() || option == a.h.뮆() || option == a.h.묰()
                        || option == a.h.묣() || option == a.h.뭯() || option == a.h.뮄() || option == a.h.묹()
                        || option == a.h.묐() || option == a.h.묤() || option == a.h.묟()) {
                        if (filter == null) {
                            filter = new 묍();
                        }
                        index++;
                        if (index < args.Length) {
                            filter.ac = NormalizeFilter(args[index], true);
                        }
                        continue;
                    }
                    if (option == a.h.뭐() || option == a.h.뭞() || option == a.h.뭴() || option == a.h.뭜()
                        || option == a.h.묬() || option == a.h.묻() || option == a.h.뭤() || option == a.h.뭎()
                        || option == a.h.묨() || option == a.h.뭣() || option == a.h.뭁()) {
                        if (filter == null) {
                            filter = new 묍();
                        }
                        index++;
                        if (index < args.Length) {
                            filter.ad = NormalizeFilter(args[index], false);
                        }
                        continue;
                    }
                    if (option == a.h.묥() || option == a.h.묑() || option == a.h.뭖() || option == a.h.뭫()
                        || option == a.h.뭰()) {
                        recursive = true;
                        continue;
                    }
                    if (option == a.h.뭛() || option == a.h.묖()) {
                        index++;
                        if (index < args.Length) {
                            decodeParameter1 = args[index];
                        }
                        continue;
                    }
                    if (option == a.h.뭓() || option == a.h.묚()) {
                        index++;
                        if (index < args.Length) {
                            decodeParameter2 = args[index];
                        }
                        continue;
                    }
                    if (option == a.h.문() || option == a.h.뭷() || option == a.h.뭬()) {
                        decodeText = true;
                        continue;
                    }
                    if (option == a.h.묊() || option == a.h.묧() || option == a.h.뮅()) {
                        rawMode = true;
                        continue;
                    }
                    if (option == a.h.묽() || option == a.h.뭦() || option == a.h.뭗()) {
                        errorOccurred = true;
                        continue;
                    }
                    if (option == a.h.묵() || option == a.h.뮀() || option == a.h.뭩()) {
                        noPause = true;
                        continue;
                    }
                    if (!System.IO.File.Exists(args[index])) {
                        string directory, pattern;
                        global::물.물.j(args[index], out directory, out pattern);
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
                                pending.AddRange(current.GetDirectories(a.h.묎()));
                            }
                        }
                    } else {
                        ProcessFile(args[index], decodeText, rawMode);
                    }
                } catch (Exception ex) {
                    errorOccurred = true;
                    Console.WriteLine();
                    Console.WriteLine(a.h.뭳());
                    Console.WriteLine(ex.Message);
                    Console.WriteLine();
                }
            }
            if (errorOccurred && !noPause) {
                Console.WriteLine(a.h.묡());
                Console.ReadKey(true);
            }
        }
        private static void ProcessFile(string path, bool? decodeText, bool rawMode) {
            Console.WriteLine(a.h.뭒(), path);
            Console.Out.Flush();
            if (rawMode) {
                if (string.Equals(System.IO.Path.GetExtension(path), a.h.묠(), StringComparison.CurrentCultureIgnoreCase)) {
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
                bool isJournal = string.Equals(extension, a.h.묠(), StringComparison.CurrentCultureIgnoreCase);
                if (string.IsNullOrEmpty(outputDirectory)) {
                    outputPath = System.IO.Path.ChangeExtension(path, a.h.묳() + extension);
                } else {
                    outputPath = System.IO.Path.Combine(outputDirectory, System.IO.Path.GetFileName(path));
                }
                if (isJournal && kind != OutputKind.Binary) {
                    if (string.IsNullOrEmpty(extension)) {
                        outputPath += a.h.묿();
                    } else {
                        outputPath = System.IO.Path.ChangeExtension(outputPath, a.h.묿());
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
                        string text = 묔.물(path, decodeParameter1, decodeParameter2, filter);
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(output, new System.Text.UTF8Encoding(false))) {
                            writer.Write(text);
                            writer.Close();
                        }
                    } else if (kind == OutputKind.Binary) {
                        묔.물(path, decodeParameter1, decodeParameter2, null);
                        byte[] data = 묔.묎(path, decodeParameter1, decodeParameter2);
                        using (System.IO.Stream stream = 묔.물(path, data)) {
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
                Console.WriteLine(a.h.묺());
                Console.WriteLine(ex.Message);
                Console.WriteLine(a.h.묺());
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
                Console.WriteLine(a.h.뭾());
            }
            usageShown = true;
        }
    }
}
