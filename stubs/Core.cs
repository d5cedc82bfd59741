// Stands in for the IDE host: its engine, projects, resources and compiler version.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core
{
	public interface IProject
	{
		int Handle { get; }
		string Path { get; }
		bool Library { get; }
		string Id { get; }
	}

	public class Project : IProject
	{
		public Project(int nHandle, string stPath)
		{
			Handle = nHandle;
			Path = stPath;
		}

		public int Handle { get; }
		public string Path { get; }
		public bool Library { get; set; }
		public string Id { get; set; }
	}

	public class ProjectManager
	{
		private readonly Dictionary<int, IProject> _projects = new Dictionary<int, IProject>();

		public IProject PrimaryProject { get; set; }

		public void Add(IProject project)
		{
			_projects[project.Handle] = project;
		}

		/// <summary>
		/// Null for an unknown handle.
		/// </summary>
		public IProject GetProjectByHandle(int nHandle)
		{
			IProject project;
			_projects.TryGetValue(nHandle, out project);
			return project;
		}
	}

	/// <summary>
	/// Reads the strings that a type's assembly embeds for it.
	/// </summary>
	public class ResourceManager
	{
		public string GetString(Type type, string stName)
		{
			return new System.Resources.ResourceManager(type).GetString(stName);
		}
	}

	public class Engine
	{
		public ProjectManager Projects { get; } = new ProjectManager();
		public ResourceManager ResourceManager { get; } = new ResourceManager();
	}

	/// <summary>
	/// The compiler version that the project is built with.
	/// </summary>
	public class CompilerVersionManager
	{
		private readonly Version _version;

		public CompilerVersionManager(Version version)
		{
			_version = version;
		}

		public bool CompilerVersionGreaterEq(int nMajor, int nMinor, int nBuild, int nRevision)
		{
			return _version >= new Version(nMajor, nMinor, nBuild, nRevision);
		}
	}
}
