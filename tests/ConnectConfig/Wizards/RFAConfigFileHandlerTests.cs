/*
 * Exercises the tool's internal rfa.cfg reader and writer by reflection, on a temporary file
 * written fresh for each test and deleted afterwards. The file mixes a comment, a padded quoted
 * value, a value holding an equals sign, a line with no field name and an unquoted value. Open
 * makes a handler over the file, and TryGet, Set and Save wrap its generic and plain methods, so
 * tests read, change and write back fields as the wizards do.
 */
using System;
using System.IO;
using System.Reflection;
using ConnectConfig;
using Xunit;

namespace Tests.ConnectConfig.Wizards
{
    /// <summary>
    /// RFAConfigFileHandler (internal, reached by reflection): how rfa.cfg lines are read and written back.
    /// </summary>
    public class RFAConfigFileHandlerTests : IDisposable
    {
        /// <summary>
        /// Resolved once for all tests; the class is internal, so it is found by its full name.
        /// </summary>
        static readonly Type Handler = typeof(ConfigForm).Assembly.GetType("ConnectConfig.RFAConfigFileHandler");
        /// <summary>
        /// The GUID in the name keeps each test's file apart from the others and from earlier runs.
        /// </summary>
        readonly string m_file = Path.Combine(Path.GetTempPath(), "rfa-" + Guid.NewGuid() + ".cfg");

        public RFAConfigFileHandlerTests()
        {
            // Each test starts from these five lines.
            File.WriteAllLines(m_file, new[] {
                "!! comment",
                @"\Connections\C\rsslPort   = ""14002""",
                @"\Connections\C\filter = a=b",
                "=orphan",
                @"\Connections\C\hostName = host1" });
        }

        public void Dispose()
        {
            File.Delete(m_file);
        }

        object Open()
        {
            // Activator picks the handler constructor that takes the file path.
            return Activator.CreateInstance(Handler, m_file);
        }

        static bool TryGet<T>(object handler, string field, out T value)
        {
            // The out argument travels in this array: after Invoke, reflection writes the out
            // value back into args[1], which is why the array is held in a variable.
            object[] args = { field, null };
            // MakeGenericMethod binds the requested type, so the same field can be read as a
            // string or as an int.
            bool result = (bool)Handler.GetMethod("TryGetFieldValue").MakeGenericMethod(typeof(T)).Invoke(handler, args);
            value = (T)args[1];
            return result;
        }

        static void Set<T>(object handler, string field, T value)
        {
            // The value is boxed into the argument array and matched to the generic method bound
            // to its type.
            Handler.GetMethod("SetFieldValue").MakeGenericMethod(typeof(T)).Invoke(handler, new object[] { field, value });
        }

        static void Save(object handler)
        {
            Handler.GetMethod("SaveChanges").Invoke(handler, null);
        }

        [Fact]
        public void ReadSplitsAtFirstEqualsAndUnquotes()
        {
            object h = Open();
            string value;
            // Reading splits at the first '=', trims the padding and strips the quotes: a port
            // value written with quotes comes back as 14002.
            Assert.True(TryGet(h, @"\Connections\C\rsslPort", out value));
            Assert.Equal("14002", value);
            // The equals sign after the first one stays in the value, giving a=b.
            Assert.True(TryGet(h, @"\Connections\C\filter", out value));
            Assert.Equal("a=b", value);
            // a missing field is not a failure: the value is left empty
            Assert.True(TryGet(h, @"\Connections\C\serverList", out value));
            Assert.Null(value);
            // the text converts to the asked type
            int port;
            // The same text converts to the requested int, 14002.
            Assert.True(TryGet(h, @"\Connections\C\rsslPort", out port));
            Assert.Equal(14002, port);
        }

        [Fact]
        public void WriteQuotesStringsOncePadsFieldsAndKeepsOtherLines()
        {
            object h = Open();
            // An existing string field is rewritten with quotes around the new value.
            Set(h, @"\Connections\C\rsslPort", "14010");
            // A value that already has quotes is not quoted a second time.
            Set(h, @"\Connections\C\hostName", @"""host2""");
            // Fields not in the file are appended after the existing lines, in the order they are
            // set.
            Set(h, @"\Connections\C\serverList", "ads1 ads2");
            // Non-string values are written without quotes, as 3.
            Set(h, @"\Connections\C\retries", 3);
            Save(h);
            // The comment line stays as it was; every field line, changed or not, comes back as
            // the name padded to 56 columns followed by "= " and the value.
            Assert.Equal(new[] {
                "!! comment",
                @"\Connections\C\rsslPort".PadRight(56) + @"= ""14010""",
                @"\Connections\C\filter".PadRight(56) + "= a=b",
                @"\Connections\C\hostName".PadRight(56) + @"= ""host2""",
                @"\Connections\C\serverList".PadRight(56) + @"= ""ads1 ads2""",
                @"\Connections\C\retries".PadRight(56) + "= 3" }, File.ReadAllLines(m_file));
        }

        [Fact]
        public void SaveWithoutChangesLeavesTheFileAlone()
        {
            object h = Open();
            // The file is overwritten after the handler has read it; Save without any Set must not
            // write the handler's copy back.
            File.WriteAllText(m_file, "changed elsewhere");
            Save(h);
            Assert.Equal("changed elsewhere", File.ReadAllText(m_file));
        }
    }
}
