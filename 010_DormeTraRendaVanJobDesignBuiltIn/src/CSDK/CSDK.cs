using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Linq;

namespace DormeTra.RendaVan.JobDesign.BuiltIn.CSDK
{
	/// <summary>
	/// The engine and the runtime built from it: the assembly "CSDKWorkflow" (types of the engine's
	/// settings, of the workflow parameters and the RECERR enum, with their XML documentation) and
	/// the assembly "CSDKConverters" (the converters' properties). They are built once, when
	/// CreateRuntime asks for it or they are missing, in a domain of their own (the static
	/// constructors of Settings, Properties and Parameters that build them must not be the ones
	/// that read them), saved beside the user's settings and loaded from there. An engine that
	/// cannot be initialised (no licence) is Offline: its workflows are not asked for parameters.
	/// </summary>
	internal static class CSDK
	{
		internal static Engine Engine;
		internal static bool Offline;
		internal static Assembly CSDKAssembly;
		internal static Assembly ConvertersAssembly;
		internal static ModuleBuilder CSDKModuleBuilder;
		internal static ModuleBuilder ConvertersModuleBuilder;
		internal static XElement XMLDocumentation;
		static bool initialized;
		static bool building;

		static string Folder
		{
			get { return Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath); }
		}

		internal static void Initialize()
		{
			if (initialized)
				return;
			initialized = true;
			try
			{
				Engine = new Engine();
				Engine.Init();
			}
			catch
			{
				// No engine (the runtime can then only be loaded, errors are described without
				// it), or one without a licence: its workflows are not asked for their parameters.
				Offline = true;
			}
			if (building)
				return;
			string workflow = Path.Combine(Folder, "CSDKWorkflow.dll"), converters = Path.Combine(Folder, "CSDKConverters.dll");
			if ((BuiltIn.Properties.Settings.Default.CreateRuntime || !File.Exists(workflow) || !File.Exists(converters)) && Engine != null)
			{
				AppDomain domain = AppDomain.CreateDomain("CSDK", null, AppDomain.CurrentDomain.SetupInformation);
				try
				{
					domain.DoCallBack(Build);
				}
				finally
				{
					AppDomain.Unload(domain);
				}
				BuiltIn.Properties.Settings.Default.Reload();
				BuiltIn.Properties.Settings.Default.CreateRuntime = false;
				JobSettings.Save();
			}
			if (File.Exists(workflow) && File.Exists(converters))
			{
				CSDKAssembly = Assembly.LoadFrom(workflow);
				ConvertersAssembly = Assembly.LoadFrom(converters);
			}
		}

		/// <summary>
		/// Builds and saves the runtime, in its own domain.
		/// </summary>
		static void Build()
		{
			building = true;
			Initialize();
			Directory.CreateDirectory(Folder);
			AssemblyBuilder workflow = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("CSDKWorkflow"), AssemblyBuilderAccess.RunAndSave, Folder);
			AssemblyBuilder converters = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("CSDKConverters"), AssemblyBuilderAccess.RunAndSave, Folder);
			CSDKModuleBuilder = workflow.DefineDynamicModule("CSDKWorkflow", "CSDKWorkflow.dll");
			ConvertersModuleBuilder = converters.DefineDynamicModule("CSDKConverters", "CSDKConverters.dll");
			XMLDocumentation = new XElement("members");
			Settings.Initialize();
			Properties.Initialize();
			Parameters.Initialize();
			workflow.Save("CSDKWorkflow.dll");
			converters.Save("CSDKConverters.dll");
			new XElement("doc", new XElement("assembly", new XElement("name", "CSDKWorkflow")), XMLDocumentation).Save(Path.Combine(Folder, "CSDKWorkflow.xml"));
		}
	}
}
