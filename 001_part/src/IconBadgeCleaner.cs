/*
 * Declares a statically linked native function; Clean itself has an empty body.
 */
using System.Runtime.InteropServices;

public class IconBadgeCleaner
{
    /// <summary>
    /// "__Internal" looks the symbol up in code linked into the app.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "CleanIconBadge_")]
    private static extern void CleanIconBadge_();
 
    public static void Clean()
    {
    }
}
