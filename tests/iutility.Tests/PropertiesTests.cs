/*
 * Runs the static Properties settings through temporary files and checks what Load, Get, GetInt
 * and Clear return afterwards. Each test writes and loads its own file because the bag is shared,
 * and a later load drops the earlier keys. Tests that change the typed static fields save them
 * first and put them back.
 */
using System;
using System.IO;
using iutility;
using Xunit;

namespace iutility.Tests
{
    // One class only: Properties keeps static state, and xunit runs classes in parallel.
    public class PropertiesTests
    {
        private static string Write(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void LoadThenGetReturnsValueAsWritten()
        {
            // In C# source the second value reads C:\\Dir [Färg], so doubled backslashes, brackets
            // and a non-ASCII letter must come back unchanged.
            Properties.Load(Write("NAME=Rubriktext", "PATH=C:\\\\Dir [Färg]"));
            Assert.Equal("Rubriktext", Properties.Get("NAME"));
            Assert.Equal("C:\\\\Dir [Färg]", Properties.Get("PATH"));
        }

        [Fact]
        public void GetIntParsesValue()
        {
            Properties.Load(Write("COUNT=42"));
            Assert.Equal(42, Properties.GetInt("COUNT"));
        }

        [Fact]
        public void ClearEmptiesTheBag()
        {
            Properties.Load(Write("A=1"));
            Properties.Clear();
            Assert.Null(Properties.Get("A"));
        }

        [Fact]
        public void LoadSetsFieldsOfTheirOwnType()
        {
            // Saved so the finally block can restore the shared fields even when an assertion
            // fails.
            int files = Properties.LOG_MAX_FILES;
            bool debug = Properties.LOG_NEED_DEBUG;
            string font = Properties.ETEXTFONTVALUE;
            try
            {
                Properties.Load(Write("LOG_MAX_FILES=12", "LOG_NEED_DEBUG=true", "ETEXTFONTVALUE=Courier "));
                Assert.Equal(12, Properties.LOG_MAX_FILES);
                Assert.True(Properties.LOG_NEED_DEBUG);
                Assert.Equal("Courier ", Properties.ETEXTFONTVALUE);
                // The same key stays readable through the bag too, parsed from the text 12.
                Assert.Equal(12, Properties.GetInt("LOG_MAX_FILES"));
            }
            finally
            {
                Properties.LOG_MAX_FILES = files;
                Properties.LOG_NEED_DEBUG = debug;
                Properties.ETEXTFONTVALUE = font;
            }
        }

        [Fact]
        public void LoadLetsAFailedConversionThrough()
        {
            int files = Properties.LOG_MAX_FILES;
            // The text 'many' cannot become an int, so Load throws FormatException and the field
            // keeps its earlier value.
            Assert.Throws<FormatException>(() => Properties.Load(Write("LOG_MAX_FILES=many")));
            Assert.Equal(files, Properties.LOG_MAX_FILES);
        }

        [Fact]
        public void ValueSplitsAtFirstEqualsAndKeepsTrailingSpace()
        {
            // The key '  KEY  ' is trimmed to KEY, and the split at the first '=' keeps 'a=b; [c]
            // ' with its trailing space, while ' Arial' loses its leading space.
            Properties.Load(Write("  KEY  =a=b; [c] ", "SPACED = Arial"));
            Assert.Equal("a=b; [c] ", Properties.Get("KEY"));
            Assert.Equal("Arial", Properties.Get("SPACED"));
        }

        [Fact]
        public void CommentAndLinesWithoutEqualsAreSkipped()
        {
            // A '#' line is dropped whole, so neither '#HIDDEN' nor 'HIDDEN' becomes a key.
            Properties.Load(Write("#HIDDEN=1", "", "NOEQUALS", "SHOWN=2"));
            Assert.Null(Properties.Get("#HIDDEN"));
            Assert.Null(Properties.Get("HIDDEN"));
            Assert.Null(Properties.Get("NOEQUALS"));
            Assert.Equal("2", Properties.Get("SHOWN"));
        }

        [Fact]
        public void MissingKeyAndNonNumberGiveNullAndZero()
        {
            Properties.Load(Write("TEXT=12a"));
            Assert.Null(Properties.Get("ABSENT"));
            Assert.Equal(0, Properties.GetInt("ABSENT"));
            // The value '12a' is not a whole number, so GetInt gives 0, the same as for a missing
            // key.
            Assert.Equal(0, Properties.GetInt("TEXT"));
        }

        [Fact]
        public void SecondLoadDropsFirstFilesKeys()
        {
            Properties.Load(Write("FIRST=1"));
            Properties.Load(Write("SECOND=2"));
            Assert.Null(Properties.Get("FIRST"));
            Assert.Equal("2", Properties.Get("SECOND"));
        }

        [Fact]
        public void MissingFileThrows()
        {
            Assert.Throws<FileNotFoundException>(() => Properties.Load(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt")));
        }
    }
}
