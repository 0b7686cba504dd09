/*
 * Drives the export, reference-listing and usage commands of the running app against known
 * assemblies, and checks the files or tab text they produce. Each test starts the shared app,
 * loads a module through ProjectFileTests.Load, and queues dialog answers with Dialogs before
 * running a command. Afterwards it reads Dialogs.Stop and Dialogs.Messages to learn which dialogs
 * appeared, then unloads the module.
 */
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Known input: a top-level type for the export.
/// </summary>
public class ExportSample
{
    /// <summary>
    /// Gives the exported source a member name, Twice, that the test can look for in the written
    /// file.
    /// </summary>
    public int Twice(int value)
    {
        return value * 2;
    }
}

[Collection("App")]
public class ExportTests
{
    [Fact]
    public void ExportWritesSourcePerTypeAndProjectNamingItAndRefusesAnExistingFolder()
    {
        App.Start();
        ProjectModule module = ProjectFileTests.Load(typeof(ExportSample).Assembly.Location);
        string folder = ProjectFileTests.NewFolder();
        string target = Path.Combine(folder, "Export");
        // Full is a shared static setting, so it is saved here and put back in the finally block
        // for the later tests in the App collection.
        bool full = DisplayOptions.Full;
        DisplayOptions.Full = true;
        try
        {
            Dialogs.Messages.Clear();
            // Answers the folder dialog with a target that does not exist yet, inside the new
            // temporary folder.
            Dialogs.Choose(target);
            // Answers an error box, should the export fail, instead of waiting on it.
            Dialogs.Press(DialogResult.OK);
            CommandBase.ExportProject.Run();
            // Stop returns the answers no dialog took. A result of 1 means the folder answer was
            // used and the OK press was left over, so no message box appeared.
            int unused = Dialogs.Stop();
            Assert.Empty(Dialogs.Messages);
            Assert.Equal(1, unused);

            // Sources go into a subfolder of the target, and each file is named after its type
            // plus the suffix Strings.Text259 gives.
            string sources = Path.Combine(target, Strings.Text667());
            string source = Path.Combine(sources, "ExportSample" + Strings.Text259());
            Assert.Contains("Twice", File.ReadAllText(source));
            string project = File.ReadAllText(Path.Combine(sources, module.Name + ".csproj"));
            // The project lists each source by a RelPath attribute; both the sample's file and the
            // one named by Strings.Text22 must appear.
            Assert.Contains("RelPath=\"ExportSample" + Strings.Text259() + "\"", project);
            Assert.Contains("RelPath=\"" + Strings.Text22() + Strings.Text259() + "\"", project);

            // A second export to the same target takes both answers (Stop gives 0) and records
            // exactly one message box, whose caption and text are compared whole.
            Dialogs.Choose(target);
            Dialogs.Press(DialogResult.OK);
            CommandBase.ExportProject.Run();
            Assert.Equal(0, Dialogs.Stop());
            Assert.Equal(new object[] { Strings.Text668() + ": " + Strings.Text385() + "Export" + Strings.Text59() }, Dialogs.Messages.ToArray());
        }
        finally
        {
            DisplayOptions.Full = full;
        }
        ProjectFileTests.Unload(module);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// A resource whose name holds a folder ("images/pic.txt"), as a build's LogicalName gives it,
    /// cannot be written into the flat resource folder: the export must say so and leave it out
    /// of the project, and still write the other resource.
    /// </summary>
    [Fact]
    public void ExportReportsAResourceItCannotWriteAndLeavesItOutOfTheProject()
    {
        App.Start();
        string folder = ProjectFileTests.NewFolder();
        // Both resources carry the same two bytes, which the test later reads back as the text
        // "hi".
        AssemblyBuilder builder = System.AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Blobs"), AssemblyBuilderAccess.Save, folder);
        ModuleBuilder code = builder.DefineDynamicModule("Blobs", "Blobs.dll");
        code.DefineType("Blobs.Widget", TypeAttributes.Public).CreateType();
        code.DefineManifestResource("Blobs.note.txt", new MemoryStream(new byte[] { 104, 105 }), ResourceAttributes.Public);
        code.DefineManifestResource("images/pic.txt", new MemoryStream(new byte[] { 104, 105 }), ResourceAttributes.Public);
        builder.Save("Blobs.dll");
        ProjectModule module = ProjectFileTests.Load(Path.Combine(folder, "Blobs.dll"));
        string target = Path.Combine(folder, "Export");
        // Both display options are shared, so they are saved here and restored in the finally
        // block.
        bool full = DisplayOptions.Full, shortNames = DisplayOptions.Short;
        DisplayOptions.Full = true;
        DisplayOptions.Short = false;
        try
        {
            Dialogs.Messages.Clear();
            // Three answers are queued: the folder and two OK presses. Stop giving 1 shows that
            // exactly one message box appeared, and its text must name the resource left out.
            Dialogs.Choose(target);
            Dialogs.Press(DialogResult.OK);
            Dialogs.Press(DialogResult.OK);
            CommandBase.ExportProject.Run();
            Assert.Equal(1, Dialogs.Stop());
            Assert.Single(Dialogs.Messages);
            Assert.StartsWith(Strings.Text668() + ": ", (string)Dialogs.Messages[0]);
            Assert.Contains("pic.txt", (string)Dialogs.Messages[0]);

            string sources = Path.Combine(target, Strings.Text667());
            // The written resource sits in the Strings.Text242 subfolder of the sources folder and
            // keeps its full manifest name.
            Assert.Equal("hi", File.ReadAllText(Path.Combine(Path.Combine(sources, Strings.Text242()), "Blobs.note.txt")));
            string project = File.ReadAllText(Path.Combine(sources, module.Name + ".csproj"));
            Assert.Contains("Blobs.note.txt", project);
            Assert.DoesNotContain("pic.txt", project);
        }
        finally
        {
            DisplayOptions.Full = full;
            DisplayOptions.Short = shortNames;
        }
        ProjectFileTests.Unload(module);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void ReferencesListingNamesTheAssemblysReferences()
    {
        App.Start();
        Assembly assembly = typeof(ExportSample).Assembly;
        ProjectModule module = ProjectFileTests.Load(assembly.Location);
        CommandBase.ListReferences.Run();
        string listing = App.TabText();
        // Each referenced assembly must appear at the start of a line as its name, one or more
        // spaces, then its version; the dots are escaped so the regex matches them literally.
        foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
            Assert.Matches(@"(?m)^" + reference.Name.Replace(".", @"\.") + @" +" + reference.Version.ToString().Replace(".", @"\."), listing);
        ProjectFileTests.Unload(module);
    }

    [Fact]
    public void UsedByListsTheCallerNotTheMemberAndUsesListsTheCallee()
    {
        App.Start();
        ProjectModule module = ProjectFileTests.Load(typeof(ProjectSample).Assembly.Location);
        // CountPositive calls Skip, so Skip is used by CountPositive, and CountPositive uses Skip.
        TreeItem caller = App.Find(module, "CountPositive");
        TreeItem callee = App.Find(module, "Skip");

        AppGlobals.Select(callee);
        CommandBase.UsedByInType.Run();
        string usedBy = App.TabText();
        AppGlobals.Select(caller);
        CommandBase.UsesInType.Run();
        string uses = App.TabText();

        // Each listing names the other member, qualified by its type, and leaves out the member
        // that was selected.
        Assert.Contains("ProjectSample." + caller.GetDisplayName(), usedBy);
        Assert.DoesNotContain(callee.GetDisplayName(), usedBy);
        Assert.Contains("ProjectSample." + callee.GetDisplayName(), uses);
        Assert.DoesNotContain(caller.GetDisplayName(), uses);
        ProjectFileTests.Unload(module);
    }
}
