/*
 * Carries the folder name typed in the NewFolder dialog back to its caller.
 */
namespace SoltaTia
{
    public class Folder
    {
        public string _NewFolder;
    }
}
