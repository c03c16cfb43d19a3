using galrerel;

namespace miberen
{
	/// <summary>
	/// All information necessary to create a 'module' (in this framework context: source of backend services like
	/// ads, login, apprater etc.\ ) inside this framework. To make it available for deployed apps the developer
	/// only needs to reference the corresponding *.jar/*.framework, no additional code required.
	/// </summary>
	public class ModuleDescriptor
	{
		/// <summary>
		/// Factory method to create an backend instance (i.e. local C# object). 
		/// </summary>
		/// <param name='moduleType'>
		/// Name of this module ("cross" for advertising).
		/// </param>
		/// <param name='moduleIdentifier'>
		/// The name under which this backend will appear in the framework's internal data structures. Most
		/// likely equivalent to moduleType.
		/// </param>
		public delegate AbstractBackendConnector factoryFunc(string moduleType, string moduleIdentifier);

		/// <summary>
		/// Initializes a new instance of the <see cref="miberen.ModuleDescriptor"/> class.
		/// </summary>
		/// <param name='moduleName'>
		/// Name of the module.
		/// </param>
		/// <param name='factoryFunction'>
		/// <see cref="factoryFunc"/>
		/// </param>
		public ModuleDescriptor(string moduleName, factoryFunc factoryFunction)
		{
			// Callers pass the identifier first and the type second, as CreateBackend expects;
			// they go by position, not by the parameter names.
			ModuleName = moduleName;
			FactoryFunc = factoryFunction;
		}
		
		/// <summary>
		/// ModuleName is the key that PluginRegistry and AbstractManager.Init use, so it must match
		/// the module type given to CreateModule.
		/// </summary>
		public string ModuleName { get; private set; } 
		public factoryFunc FactoryFunc { get; private set; }
	}
}
