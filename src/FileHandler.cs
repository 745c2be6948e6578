using System;
using System.Collections.Generic;
using System.IO;

namespace CampaignGenerator
{
    /// <summary>
    /// A position in the line list. line -1 (with pos -1) marks "not found", and open tells whether
    /// the character at pos is '{' or '}'.
    /// </summary>
    public struct Brace
    {
        public int line;
        public int pos;
        public bool open;
        public Brace(int Line, int Pos, bool Open)
        {
            line = Line;
            pos = Pos;
            open = Open;
        }
    }

    // FileHandler
    //
    // General purpose class for reading files that have a {---} structure.
    // This class provides the basic methods of reading and writing files.
    //
    public class FileHandler
    {
        private string _filename;               //Path of the file to read and write.
        /// <summary>
        /// Lines are stored without their line endings, and WriteFile adds one back to each.
        /// </summary>
        protected List<string> _filearray = new List<string>();     // Array of file data where each index is a line from the file

        public FileHandler() {
        }

        public FileHandler(string filename) {
            _filename = filename;
        }

        public List<string> FileArray {
            get {
                return _filearray;
            }

            set {
                _filearray = value;
            }
        }

        /// <summary>
        /// Return codes are 1 when read, -1 when the file is missing, and 0 on an IOException.
        /// Lines are appended, so a second call duplicates the contents.
        /// </summary>
        protected int ReadFile() {
            // Reads file and stores it in a local string to be used.
            // Returns 1 if opening and reading the file was successful
            try {
                if (System.IO.File.Exists(_filename)) {
                    TextReader tr = new StreamReader(_filename);
                    string str = tr.ReadLine();
                    while (str != null) {
                        _filearray.Add(str);
                        str = tr.ReadLine();
                    }
                    tr.Close();
                    return 1;
                }
                else {
                    Logger.WriteToLog("File not found: " + _filename);
                    return -1;
                }
            }
            catch (IOException e) {
                Logger.WriteToLog("IOException: " + _filename + ":" + e.Message);
                return 0;
            }
        }

        /// <summary>
        /// Overwrites the whole file with the current line list.
        /// </summary>
        public void WriteFile() {
            TextWriter tw = new StreamWriter(_filename);
            for (int i = 0; i < _filearray.Count; i++) {
                tw.WriteLine(_filearray[i]);
            }
            tw.Close();
        }

        public string FindData(string key) {
            Brace start = new Brace(0, 0, false);
            return(FindData(key, start));
        }
        // Looks for text between braces {---}. When found "key" is returned without the
        // braces and with whitespace trimmed down to one space between instances of data.
        public string FindData(string key, Brace start) {
            for (int lineNum = start.line; lineNum < _filearray.Count; lineNum++) {
                string line = _filearray[lineNum];
                // The start position applies only to the starting line; later lines are searched
                // from column 0.
                int searchPos = (lineNum == start.line) ? start.pos : 0;
                // ALL data in unit.xml use the standard format of {keyword parameters}. However,
                // there are occasions where the "keyword" is the only thing we need, which presents
                // a problem if it happens to be the longest keyword, eg. {unit}... As such,
                // we look for the keyword first as-is, including the trailing space.
                string findKey = "{" + key + " ";
                int keyPos = line.IndexOf(findKey, searchPos);
                // If the keyword was not found, look for it again, but WITHOUT the trailing space.
                if (keyPos == -1) {
                    // Without the space, a key also matches any longer keyword that begins with
                    // it, for example "unit" finds "{units ...}" when no "{unit " occurs on that
                    // line.
                    findKey = "{" + key;
                    keyPos = line.IndexOf(findKey, searchPos);
                }
                if (keyPos > -1) {
                    Brace dataBrace = new Brace(lineNum, keyPos, true);
                    string data = getBraceText(dataBrace);
                    if (data != null) {
                        // Removes the key prefix and the closing brace. For "{unit 5}", findKey
                        // "{unit " (6 chars) on an 8-char text gives Substring(6, 1), which is
                        // "5". For "{unit}", the fallback "{unit" gives Substring(5, 0), which is
                        // "".
                        data = data.Substring(findKey.Length, data.Length - (1 + (findKey.Length)));
                    }
                    // Null is returned when the first line holding the key has no matching close
                    // brace. Later lines are not tried.
                    return data;
                }
                // Otherwise continue along to the next line, Remember to reset starting array position
            }
            return null;            // If it fails to find anything then NO SOUP FOR YOU!
        }

        /// <summary>
        /// Like FindData but always searches from the top and returns the section with its braces
        /// and key still in it.
        /// </summary>
        public string findSection(string key) {
            for (int lineNum = 0; lineNum < _filearray.Count; lineNum++) {
                string line = _filearray[lineNum];
                string findKey = "{" + key + " ";
                int keyPos = line.IndexOf(findKey);
                // If the keyword was not found, look for it again, but WITHOUT the trailing space.
                if (keyPos == -1) {
                    findKey = "{" + key;
                    keyPos = line.IndexOf(findKey);
                }
                if (keyPos > -1) {
                    Brace start = new Brace(lineNum, keyPos, true);
                    return getBraceText(start);
                }
            }
            return null;
        }

        // Returns all of the sections of a specified brace, separated by a specified separator.
        public string FindSectionSet(string key, string between) {
            string sectionData = null;
            for (int lineNum = 0; lineNum < _filearray.Count; lineNum++) {
                string line = _filearray[lineNum];
                // ALL data in unit.xml use the standard format of {keyword parameters}. However,
                // there are occasions where the "keyword" is the only thing we need, which presents
                // a problem if it happens to be the longest keyword, eg. {unit}... As such,
                // we look for the keyword first as-is, including the trailing space.
                string findKey = "{" + key + " ";
                // Only the first match on each line is taken. A match on a line inside an earlier
                // section is returned again as a separate section.
                int keyPos = line.IndexOf(findKey, 0);
                // If the keyword was not found, look for it again, but WITHOUT the trailing space.
                if (keyPos == -1) {
                    findKey = "{" + key;
                    keyPos = line.IndexOf(findKey, 0);
                }
                if (keyPos > -1) {
                    Brace start = new Brace(lineNum, keyPos, true);
                    string sectionLine = getBraceText(start);
                    if (sectionLine != null) {
                        sectionData += sectionLine + between;
                    }
                }
                // Otherwise continue along to the next line
            }
            // Drops the trailing separator. With no match the result stays null, not empty.
            if (sectionData != null && sectionData.Length > between.Length) {
                sectionData = sectionData.Substring(0, sectionData.Length - between.Length);
            }
            return sectionData;            // If it fails to find anything then NO SOUP FOR YOU!
        }

        // Returns all text between two braces including the braces themselves
        public string getBraceText(Brace start) {
            string data = null;
            // Lines are joined with Environment.NewLine, so a multi-line result may differ from
            // the file's own line endings.
            Brace end = findEndBrace(start);
            if (end.line != -1) {
                string currentLine = _filearray[start.line];
                // If the Start and End braces are on the same line, return to text between them.
                if (start.line == end.line)
                    return currentLine.Substring(start.pos, (end.pos + 1) - start.pos);
                // Otherwise, return all text found between.
                data += currentLine.Substring(start.pos) + System.Environment.NewLine;
                int i = start.line + 1;
                for (; i < end.line; i++) {
                    data += _filearray[i] + System.Environment.NewLine;
                }
                currentLine = _filearray[i];
                data += currentLine.Substring(0, end.pos + 1);
            }
            return data;
        }

        // Finds the matching } position from the Start position of a brace
        // returns the Brace holding the end line and position
        protected Brace findEndBrace(Brace start) {
            // Create a counter that starts at 1.
            int counter = 1;
            // The counter starts at 1 for the opening brace at start, so a nested pair such as "{a
            // {b}}" brings it to 0 only at the outer close.
            Brace findStart = start;
            // A counter of 0 indicates all open braces have closed
            while(counter > 0) {
                findStart = findNextBrace(findStart);
                // If the Brace returned is -1, there was a problem. eg. no more opening braces to close.
                if (findStart.line == -1)
                    return findStart;
                // Every time an open brace is encountered, increment the counter by 1.
                if (findStart.open) {
                    counter++;
                }
                else {
                    counter--;
                }
            }
            return findStart;
        }

        protected Brace findNextBrace(Brace start) {
            Brace findStart = start;
            while (findStart.line < _filearray.Count) {
                string line = _filearray[findStart.line];
                // Searching from pos + 1 skips the brace at the current position itself.
                int openBrace = line.IndexOf("{", findStart.pos + 1);
                int closeBrace = line.IndexOf("}", findStart.pos + 1);
                // Case found only closed brace and none opened:
                if (openBrace == -1 && closeBrace > -1) {
                    findStart.pos = closeBrace;
                    findStart.open = false;
                    return findStart;
                }
                else {
                    // Case found only opened brace and none closed:
                    if (openBrace > -1 && closeBrace == -1) {
                        findStart.pos = openBrace;
                        findStart.open = true;
                        return findStart;
                    }
                    else {
                        // Case where opened brace comes after closed brace
                        if (openBrace > closeBrace) {
                            findStart.pos = closeBrace;
                            findStart.open = false;
                            return findStart;
                        }
                        else {
                            //Case where closed brace comes after opened brace.
                            if (openBrace < closeBrace) {
                                findStart.pos = openBrace;
                                findStart.open = true;
                                return findStart;
                            }
                        }
                    }
                }
                // Moving to the next line searches it from its first column: the search starts one
                // past pos.
                findStart.pos = -1;
                findStart.line = findStart.line + 1;
            }
            findStart.line = -1;
            findStart.pos = -1;
            return findStart;
        }

        public string Filename {
            get {
                return _filename;
            }

            set {
                _filename = value;
            }
        }
    }
}
