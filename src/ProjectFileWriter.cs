/*
 * Collects the paths of written files, then builds a project file from an embedded XML template
 * and saves it in the folder under the project name plus .csproj. The template must already have
 * nodes at the child positions WriteProject indexes, and every attribute it sets, because
 * SetAttribute only changes existing attributes. Each recorded path is expected to start with the
 * folder, since paths are cut at its length.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
internal class ProjectFileWriter
{
	private string mainSourceFile;
	private StringCollection compileFiles = new StringCollection();
	private StringCollection contentFiles = new StringCollection();
	/// <summary>
	/// Records a written file for the project: kind 0 a source file, 1 a content file (resource
	/// blob), 2 the assembly-info source, which is listed first among the sources.
	/// </summary>
	internal void AddFile(string path, int kind)
	{
		// Any kind other than 0 or 1 sets the main source file, and a later call replaces it.
		if (kind == 0)
		{
			this.compileFiles.Add(path);
		}
		else if (kind == 1)
		{
			this.contentFiles.Add(path);
		}
		else
		{
			this.mainSourceFile = path;
		}
	}
	internal void Create(string folder)
	{
		// A new GUID is made on each call, so every generated project gets a different
		// ProjectGuid.
		this.WriteProject(folder, folder.Length, Guid.NewGuid());
	}
	private void WriteProject(string folder, int rootLength, Guid projectGuid)
	{
		XmlDocument document = this.LoadTemplate("csproj");
		XmlNode root = document.DocumentElement;
		XmlNode project = root.ChildNodes[0];
		XmlNode build = project.ChildNodes[0];
		XmlNode files = project.ChildNodes[1];
		this.SetAttribute(project, "ProjectGuid", projectGuid.ToString());
		XmlNode settings = build.ChildNodes[0];
		this.SetAttribute(settings, "AssemblyName", AppGlobals.Project.Name);
		this.SetAttribute(settings, "RootNamespace", AppGlobals.Project.Name);
		// A module becomes a Library and anything else a WinExe.
		if (AppGlobals.Project.isModule)
		{
			this.SetAttribute(settings, "OutputType", "Library");
		}
		else
		{
			this.SetAttribute(settings, "OutputType", "WinExe");
		}
		XmlNode references = build.ChildNodes[1];
		ArrayList referenceList = ResourceTable.AssemblyRefsTable.entries;
		int index;
		// Index 0 of the assembly reference table is skipped. Name and AssemblyName both get the
		// reference's pooled name.
		for (index = 1; index < referenceList.Count; index++)
		{
			ProjectData.ReferenceInfo reference = referenceList[index] as ProjectData.ReferenceInfo;
			XmlNode node = document.CreateNode(XmlNodeType.Element, "Reference", "");
			node.Attributes.Append(document.CreateAttribute("Name"));
			node.Attributes.Append(document.CreateAttribute("AssemblyName"));
			this.SetAttribute(node, "Name", AppGlobals.NamePool.GetAt(reference.NameIndex));
			this.SetAttribute(node, "AssemblyName", AppGlobals.NamePool.GetAt(reference.NameIndex));
			references.AppendChild(node);
		}
		XmlNode include = files.ChildNodes[0];
		// Entries go in this order: content files, the main source file, then the other sources.
		for (int i = 0; i < this.contentFiles.Count; i++)
		{
			// With a folder of length 5 that ends in a separator, a content path of that folder
			// plus a.cs becomes a.cs. The main file is cut one character earlier, keeping the
			// separator, which AddFile then strips.
			this.AddFile(document, include, "Content", this.contentFiles[i].Substring(rootLength));
		}
		// The main source file keeps one more character of the prefix than the other files;
		// AddFile then removes a leading separator.
		this.AddFile(document, include, "Compile", this.mainSourceFile.Substring(rootLength - 1));
		for (int i = 0; i < this.compileFiles.Count; i++)
		{
			this.AddFile(document, include, "Compile", this.compileFiles[i].Substring(rootLength));
		}
		// The file name is appended to folder directly, so folder should end with a separator.
		document.Save(folder + AppGlobals.Project.Name + ".csproj");
	}
	private XmlDocument LoadTemplate(string name)
	{
		Stream stream = Resources.OpenStream("DisSharp." + name + ".resources");
		XmlTextReader reader = new XmlTextReader(stream);
		// With no resolver set, the reader does not fetch external resources named in the
		// template.
		reader.XmlResolver = null;
		XmlDocument document = new XmlDocument();
		document.Load(reader);
		// Closing the reader closes the resource stream too.
		reader.Close();
		return document;
	}
	private void SetAttribute(XmlNode node, string name, string value)
	{
		// GetNamedItem gives null for a missing attribute, so setting an attribute the node lacks
		// throws.
		node.Attributes.GetNamedItem(name).Value = value;
	}
	private void AddFile(XmlDocument document, XmlNode parent, string buildAction, string path)
	{
		XmlNode file = document.CreateNode(XmlNodeType.Element, "File", "");
		file.Attributes.Append(document.CreateAttribute("RelPath"));
		file.Attributes.Append(document.CreateAttribute("BuildAction"));
		// A leading separator is dropped so RelPath stays relative.
		if (path.StartsWith(Path.DirectorySeparatorChar.ToString()))
		{
			this.SetAttribute(file, "RelPath", path.Substring(1));
		}
		else
		{
			this.SetAttribute(file, "RelPath", path);
		}
		this.SetAttribute(file, "BuildAction", buildAction);
		parent.AppendChild(file);
	}
}
