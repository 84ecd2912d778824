/*
 * Supplies stop, go and wait icons, each loaded from an .ico file whose relative path resolves
 * against the process's current working directory.
 */
namespace Utility
{
    public class stopngo
    {
        public stopngo()
        {
        }

        /// <summary>
        /// Every call builds a new Icon that the caller owns and should dispose; a missing file
        /// makes the constructor throw.
        /// </summary>
        public static System.Drawing.Icon Stop()
        {
            return new System.Drawing.Icon(@"..\..\..\..\Images\stop.ico");
        }

        public static System.Drawing.Icon Go()
        {
            return new System.Drawing.Icon(@"..\..\..\..\Images\go.ico");
        }

        public static System.Drawing.Icon Wait()
        {
            return new System.Drawing.Icon(@"..\..\..\..\Images\wait.ico");
        }
    }
}
