/*
 * Checks that ClassResourceManager reads a string in the given culture from the
 * Tests.Common.Strings resources, finds it whether or not the key has parentheses, and gives null
 * for an unknown key.
 */
using System.Reflection;

using PelneFen;
using Xunit;

namespace Tests.Common
{
    public class ClassResourceManagerTests
    {
        [Fact]
        public void GetStringReadsTheCultureAndStripsParentheses()
        {
            var objManager = new ClassResourceManager("Tests.Common.Strings", Assembly.GetExecutingAssembly());

            Assert.Equal("Add File", objManager.GetString("(AddFile)", "en-US"));
            Assert.Equal("Datei hinzufügen", objManager.GetString("Add(File)", "de-DE"));
            Assert.Null(objManager.GetString("Missing", "en-US"));
        }
    }
}
