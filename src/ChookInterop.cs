/*
 * Declares P/Invoke entry points into the native CDC.dll. With CharSet.Auto, string arguments are
 * marshalled as platform-width wide or ANSI strings. Problems with the DLL are reported by
 * throwing DllNotFoundException.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace CD_Compare
{
  public class ChookInterop
  {
    /// <summary>
    /// A const, so the DllImport attributes below can use it.
    /// </summary>
    public const string CdcDll = "CDC.dll";

    /// <summary>
    /// The native side writes into the caller's StringBuilder, so its capacity must be large enough
    /// before the call.
    /// </summary>
    [DllImport(CdcDll, CharSet = CharSet.Auto)]
    public static extern int GetCurrentMCDir([Out][MarshalAs(UnmanagedType.LPTStr)] StringBuilder dir);

    [DllImport(CdcDll, CharSet = CharSet.Auto)]
    public static extern int GetDefinitionsInFile([In][MarshalAs(UnmanagedType.LPTStr)] string xmlFile, [In][MarshalAs(UnmanagedType.LPTStr)] string controlFile);

    /// <summary>
    /// A bool return is marshalled as a 4-byte Win32 BOOL by default.
    /// </summary>
    [DllImport(CdcDll, CharSet = CharSet.Auto)]
    public static extern bool CreateXmlFile([In][MarshalAs(UnmanagedType.LPTStr)] string controlFileIn, [In][MarshalAs(UnmanagedType.LPTStr)] string postFileIn, short controlTypeIn, [In][MarshalAs(UnmanagedType.LPTStr)] string xmlFileIn);

    [DllImport(CdcDll, CharSet = CharSet.Auto)]
    public static extern bool GetCDefFromMD([In][MarshalAs(UnmanagedType.LPTStr)] string xmlFile, [In][MarshalAs(UnmanagedType.LPTStr)] string machineDefinitionFile);

    [DllImport(CdcDll, CharSet = CharSet.Auto)]
    public static extern bool InitResDLLs();

    [DllImport(CdcDll, CharSet = CharSet.Auto)]
    public static extern void GetDialogHelp([In][MarshalAs(UnmanagedType.LPTStr)] string helpFileName, int hlpId);

    [DllImport(CdcDll, CharSet = CharSet.Auto)]
    public static extern void EnableLog(bool enableLogging);

    /// <summary>
    /// Always throws, so code after a call to it does not run.
    /// </summary>
    public static void ReportFatalChookDllProblem(string errString)
    {
      throw new System.DllNotFoundException(errString);
    }
  }
}
