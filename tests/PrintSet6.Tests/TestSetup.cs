using System.Runtime.CompilerServices;
using Xunit;

// The tests share FileHelper's temp files and the static OperationFactory, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrintSet6.Tests;

public static class TestSetup
{
    /// <summary>
    /// Points the application-data and temp folders at a fresh folder before FileHelper's static
    /// constructor runs, so no test touches the real home or config folder.
    /// </summary>
    [ModuleInitializer]
    public static void Init()
    {
        var root = Directory.CreateTempSubdirectory("printset6-tests-").FullName;
        // GetFolderPath answers only for a folder that exists.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(root, "config")).FullName);
        Environment.SetEnvironmentVariable("TMPDIR", Path.Combine(root, "tmp") + "/");
        Directory.CreateDirectory(Path.Combine(root, "tmp"));
    }

    /// <summary>
    /// A temp file another test left behind must not be merged by the next test's Execute.
    /// </summary>
    public static void DeleteTempFiles()
    {
        foreach (var file in Directory.GetFiles(Path.GetTempPath(), "temp_*.txt"))
            System.IO.File.Delete(file);
    }
}
