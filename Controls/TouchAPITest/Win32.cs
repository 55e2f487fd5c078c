/*
 * Declares an empty internal class Win32 with no members.
 */
using System.Windows.Forms;

namespace TouchAPITest
{
    class Win32
    {
    }
}
