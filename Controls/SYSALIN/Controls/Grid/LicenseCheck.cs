/*
 * Internal class whose static constructor and Check method both have empty bodies.
 */
namespace SYSALIN.Controls.Grid
{
    class LicenseCheck
    {
        static LicenseCheck()
        {
        }

        internal static void Check()
        {
        }
    }
}
