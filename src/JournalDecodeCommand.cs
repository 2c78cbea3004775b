/*
 * Decodes journal files named on the command line into output files, either as filtered text or,
 * in raw mode for package files, as the decrypted binary content. Main reads the arguments left to
 * right: option switches update local flags and the static fields, and any other argument is
 * treated as a file or a directory-plus-pattern whose files each go through ProcessFile.
 * ProcessFile picks the output kind and DecodeFile writes the result, so an option only affects
 * the paths that come after it. Errors raised for one argument or file are printed and recorded in
 * errorOccurred, and processing moves on; at the end a key prompt appears if anything set that
 * flag.
 */
namespace JournalDecode {
    using System;
    internal class JournalDecodeCommand {
        /// <summary>
        /// Makes ShowUsage print the usage text at most once per run, even when several help
        /// options appear or there are no arguments.
        /// </summary>
        private static bool usageShown;
        /// <summary>
        /// Set by any caught error, and also by the wait options, so the final key prompt is shown.
        /// </summary>
        private static bool errorOccurred;
        private static bool skipUpToDate;
        private static string outputDirectory;
        /// <summary>
        /// Stays null unless a show or hide option is seen; it is passed to JournalDecoder.Decode
        /// for text output.
        /// </summary>
        private static License filter;
        private static string apNumber;
        private static string serialNumber;
        private enum OutputKind {
            Text,
            Binary,
        }
        /// <summary>
        /// Turns comma-separated lists into pipe-separated ones; a value that is all lowercase is
        /// also uppercased, so "a,b" becomes "A|B", while "Ab,c" with forceUpper false stays
        /// mixed-case as "Ab|c". Null or empty input is returned unchanged.
        /// </summary>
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
            // Queue of directories still to scan for the current argument; it is cleared for each
            // new argument.
            System.Collections.Generic.List<System.IO.DirectoryInfo> pending = new System.Collections.Generic.List<System.IO.DirectoryInfo>(15);
            // Static state is reset here so each Main call starts from the same defaults; apNumber
            // and serialNumber are not reset.
            usageShown = false;
            errorOccurred = false;
            skipUpToDate = false;
            outputDirectory = null;
            filter = null;
            bool noPause = false;
            // With no arguments only the usage text is printed, because the loop below does not
            // run.
            if (args.Length == 0) {
                ShowUsage();
            }
            for (int index = 0; index < args.Length; index++) {
                // Each argument has its own try block, so one bad path or failed scan does not
                // stop the later arguments.
                try {
                    if (string.IsNullOrEmpty(args[index])) {
                        continue;
                    }
                    // Options are matched case-insensitively by lowercasing, but the original
                    // argument is kept for paths and values.
                    string option = args[index].ToLower();
                    if (option == StringTable.OutputOption1() || option == StringTable.OutputOption2() || option == StringTable.OutputOption3() || option == StringTable.OutputOption4()
                        || option == StringTable.OutputOption5() || option == StringTable.OutputOption6() || option == StringTable.OutputOption7() || option == StringTable.OutputOption8()) {
                        // Options that take a value consume the next argument; if the option is
                        // the last argument, it has no effect.
                        index++;
                        if (index < args.Length) {
                            outputDirectory = args[index];
                        }
                        continue;
                    }
                    if (option == StringTable.UpdateOption1() || option == StringTable.UpdateOption2() || option == StringTable.UpdateOption3() || option == StringTable.UpdateOption4()
                        || option == StringTable.UpdateOption5()) {
                        skipUpToDate = true;
                        continue;
                    }
                    if (option == StringTable.HelpOption1() || option == StringTable.HelpOption2() || option == StringTable.HelpOption3() || option == StringTable.HelpOption4()
                        || option == StringTable.HelpOption5() || option == StringTable.HelpOption6() || option == StringTable.HelpOption7()) {
                        ShowUsage();
                        continue;
                    }
                    if (option == StringTable.LeaveOption1() || option == StringTable.LeaveOption2() || option == StringTable.LeaveOption3() || option == StringTable.LeaveOption4()
                        || option == StringTable.LeaveOption5() || option == StringTable.LeaveOption6() || option == StringTable.LeaveOption7() || option == StringTable.LeaveOption8()
                        || option == StringTable.LeaveOption9() || option == StringTable.LeaveOption10() || option == StringTable.LeaveOption11()) {
                        // The filter is created on the first show or hide option and then shared,
                        // so both lists can be set on one License.
                        if (filter == null) {
                            filter = new License();
                        }
                        index++;
                        if (index < args.Length) {
                            filter.ShownElements = NormalizeFilter(args[index], true);
                        }
                        continue;
                    }
                    if (option == StringTable.RemoveOption1() || option == StringTable.RemoveOption2() || option == StringTable.RemoveOption3() || option == StringTable.RemoveOption4()
                        || option == StringTable.RemoveOption5() || option == StringTable.RemoveOption6() || option == StringTable.RemoveOption7() || option == StringTable.RemoveOption8()
                        || option == StringTable.RemoveOption9() || option == StringTable.RemoveOption10() || option == StringTable.RemoveOption11()) {
                        if (filter == null) {
                            filter = new License();
                        }
                        index++;
                        if (index < args.Length) {
                            // Unlike the shown list, the hidden list is uppercased only when it is
                            // all lowercase.
                            filter.HiddenElements = NormalizeFilter(args[index], false);
                        }
                        continue;
                    }
                    if (option == StringTable.RecursiveOption1() || option == StringTable.RecursiveOption2() || option == StringTable.RecursiveOption3() || option == StringTable.RecursiveOption4()
                        || option == StringTable.RecursiveOption5()) {
                        recursive = true;
                        continue;
                    }
                    if (option == StringTable.ApOption1() || option == StringTable.ApOption2()) {
                        index++;
                        if (index < args.Length) {
                            apNumber = args[index];
                        }
                        continue;
                    }
                    if (option == StringTable.SerialOption1() || option == StringTable.SerialOption2()) {
                        index++;
                        if (index < args.Length) {
                            serialNumber = args[index];
                        }
                        continue;
                    }
                    if (option == StringTable.XmlOption1() || option == StringTable.XmlOption2() || option == StringTable.XmlOption3()) {
                        decodeText = true;
                        continue;
                    }
                    if (option == StringTable.PackageOption1() || option == StringTable.PackageOption2() || option == StringTable.PackageOption3()) {
                        rawMode = true;
                        continue;
                    }
                    if (option == StringTable.WaitOption1() || option == StringTable.WaitOption2() || option == StringTable.WaitOption3()) {
                        // Setting the error flag here is what forces the key prompt at the end,
                        // even when nothing fails.
                        errorOccurred = true;
                        continue;
                    }
                    if (option == StringTable.NoWaitOption1() || option == StringTable.NoWaitOption2() || option == StringTable.NoWaitOption3()) {
                        noPause = true;
                        continue;
                    }
                    // Any argument that is not an existing file is split into a directory and a
                    // search pattern, and the matching files are decoded.
                    if (!System.IO.File.Exists(args[index])) {
                        string directory, pattern;
                        PathAnalyzer.Analyze(args[index], out directory, out pattern);
                        System.IO.DirectoryInfo root = new System.IO.DirectoryInfo(directory);
                        pending.Clear();
                        pending.Add(root);
                        while (pending.Count > 0) {
                            // Taking from the front and appending subdirectories at the back makes
                            // the walk breadth-first, so with recursion all files in a directory
                            // are handled before any in its subdirectories.
                            System.IO.DirectoryInfo current = pending[0];
                            pending.RemoveAt(0);
                            foreach (System.IO.FileInfo file in current.GetFiles(pattern)) {
                                ProcessFile(file.FullName, decodeText, rawMode);
                            }
                            if (recursive) {
                                // Only the search is recursive; the file pattern from the argument
                                // applies at every level.
                                pending.AddRange(current.GetDirectories(StringTable.SubdirectoryPattern()));
                            }
                        }
                    } else {
                        ProcessFile(args[index], decodeText, rawMode);
                    }
                } catch (Exception ex) {
                    errorOccurred = true;
                    Console.WriteLine();
                    Console.WriteLine(StringTable.ErrorBanner());
                    Console.WriteLine(ex.Message);
                    Console.WriteLine();
                }
            }
            if (errorOccurred && !noPause) {
                Console.WriteLine(StringTable.KeyPrompt());
                Console.ReadKey(true);
            }
        }
        private static void ProcessFile(string path, bool? decodeText, bool rawMode) {
            // The path is printed and flushed before decoding, so it is visible even if decoding
            // fails.
            Console.WriteLine(StringTable.FileLineFormat(), path);
            Console.Out.Flush();
            // In raw mode a package file is first written as binary; if that returns true (a
            // failure), nothing more is done for it. Non-package files in raw mode fall back to
            // text.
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
        /// <summary>
        /// Returns true only when an exception occurred; a file skipped as up to date, or decoded
        /// without error, returns false.
        /// </summary>
        private static bool DecodeFile(string path, OutputKind kind) {
            bool outputCreated = false;
            string outputPath = null;
            bool failed;
            try {
                string extension = System.IO.Path.GetExtension(path);
                bool isPackage = string.Equals(extension, StringTable.PackageExtension(), StringComparison.CurrentCultureIgnoreCase);
                if (string.IsNullOrEmpty(outputDirectory)) {
                    // With no output directory, the output goes next to the input and the original
                    // extension is kept after the output suffix.
                    outputPath = System.IO.Path.ChangeExtension(path, StringTable.OutputSuffix() + extension);
                } else {
                    outputPath = System.IO.Path.Combine(outputDirectory, System.IO.Path.GetFileName(path));
                }
                // For package files decoded as text, the output extension is replaced so it does
                // not look like a package.
                if (isPackage && kind != OutputKind.Binary) {
                    if (string.IsNullOrEmpty(extension)) {
                        outputPath += StringTable.DecodedExtension();
                    } else {
                        outputPath = System.IO.Path.ChangeExtension(outputPath, StringTable.DecodedExtension());
                    }
                }
                // The existing output is kept only if it was written strictly later than the
                // input; equal timestamps still cause a rewrite.
                if (skipUpToDate && System.IO.File.Exists(outputPath)) {
                    System.IO.FileInfo outputInfo = new System.IO.FileInfo(outputPath);
                    System.IO.FileInfo inputInfo = new System.IO.FileInfo(path);
                    if (outputInfo.LastWriteTime > inputInfo.LastWriteTime) {
                        return false;
                    }
                }
                // FileMode.Create makes or truncates the output before decoding starts, so a
                // failure would leave a partial file; outputCreated records this so the catch
                // block can delete it. FileShare.Read lets other readers open it meanwhile.
                using (System.IO.FileStream output = new System.IO.FileStream(outputPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read)) {
                    outputCreated = true;
                    if (kind == OutputKind.Text) {
                        string text = JournalDecoder.Decode(path, apNumber, serialNumber, filter);
                        // UTF8Encoding(false) writes UTF-8 without a byte order mark.
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(output, new System.Text.UTF8Encoding(false))) {
                            writer.Write(text);
                            writer.Close();
                        }
                    } else if (kind == OutputKind.Binary) {
                        JournalDecoder.Decode(path, apNumber, serialNumber, null);
                        // The key comes from the file path and the current ap and serial values,
                        // and Decrypt uses it to produce the stream copied to the output.
                        byte[] key = JournalDecoder.GetKey(path, apNumber, serialNumber);
                        using (System.IO.Stream stream = JournalDecoder.Decrypt(path, key)) {
                            byte[] buffer = new byte[stream.Length];
                            stream.Read(buffer, 0, buffer.Length);
                            output.Write(buffer, 0, buffer.Length);
                        }
                    }
                    output.Close();
                    // Cleared after a successful close so the catch block never deletes a
                    // completed output.
                    outputCreated = false;
                    failed = false;
                }
            } catch (Exception ex) {
                failed = true;
                errorOccurred = true;
                Console.WriteLine();
                Console.WriteLine(StringTable.ErrorSeparator());
                Console.WriteLine(ex.Message);
                Console.WriteLine(StringTable.ErrorSeparator());
                Console.WriteLine();
                // Deletion errors are ignored so the original decode error stays the one reported.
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
            // The flag is set after printing, so only the first call writes the usage text.
            if (!usageShown) {
                Console.WriteLine(StringTable.Usage());
            }
            usageShown = true;
        }
    }
}
