/*
 * Generic base for singleton managers that own a set of backend connectors, per-module settings
 * and listener lists. Instance lazily creates a persistent GameObject holding the concrete manager
 * component and runs an optional generated configuration method named after the manager type,
 * before any caller can use the instance. Init turns each configured identifier and type pair into
 * a connector through the factories registered in PluginRegistry for this manager type. It uses
 * dummy connectors where no factory exists or Create fails, then initializes all connectors.
 * Settings are only accepted before Init; Dispose tears everything down and destroys the
 * GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using galrerel;

namespace miberen
{
	public abstract class AbstractManager<ManagerType, ConnectorType, DelegateType> : MonoBehaviour, IManager
		where ManagerType : MonoBehaviour, IManager 
		where ConnectorType : AbstractBackendConnector
	{
		private static ManagerType mInstance;
	
		public static ManagerType Instance
		{
			get 
			{ 
				// Unity's overloaded == also treats a destroyed component as null, so Instance
				// builds a new one in that case.
				if(mInstance == null)
				{
					CreateInstance();
				}
	
				return mInstance; 
			}
		}
	
		/// <summary>
		/// Dispose also destroys the GameObject; clearing the field lets the next Instance access
		/// build a fresh manager.
		/// </summary>
		public static void DestroyInstance()
		{
			if(mInstance != null)
			{
				mInstance.Dispose();
				mInstance = null;
			}
		}
	
		private static void CreateInstance()
		{
			if(mInstance == null)
			{
				System.Type managerType = typeof(ManagerType);
	
				// Example: a manager type Foo in namespace Bar yields an object named Bar::Foo.
				GameObject instanceObject = new GameObject(managerType.Namespace + "::" + managerType.Name);
				mInstance = instanceObject.AddComponent<ManagerType>();
	
				GameObject.DontDestroyOnLoad(instanceObject);
	
				
				// get Plugin configuration method
				
				System.Type confReader = typeof(GeneratedPluginConfigurations);
				
				if(confReader != null)
				{
					// Looks for a public parameterless method named read followed by the manager's
					// type name and Configuration, and invokes it statically; if none exists,
					// configuration is skipped.
					MethodInfo configMethod = confReader.GetMethod("read" + managerType.Name + "Configuration", new System.Type[] { });
				
					if(configMethod != null)
						configMethod.Invoke(null, null);

				}
			}
		}
	
		protected AbstractManager()
		{
			IsInitialized = false;
			
			// All collections are created here, so they exist as soon as AddComponent returns the
			// instance.
			mDelegates = new Dictionary<string, List<DelegateType>>();
			mBackendData = new Dictionary<string, Dictionary<string, string>>();
			mConfiguredModules = new Dictionary<string, string>();
			mActiveModules = new Dictionary<string, ConnectorType>();
			mDefaultDelegates = new List<DelegateType>();
		}
	
		#region AbstractManager
		
		protected abstract ConnectorType CreateDummyConnector(string moduleIdentifier);
		
		public virtual void Init()
		{
			// Runs only once until Dispose resets IsInitialized; modules created after Init have
			// no effect before then.
			if(!IsInitialized)
			{
				List<ConnectorType> connectors = new List<ConnectorType>();
			
				foreach(KeyValuePair<string, string> pair in mConfiguredModules)
				{
					string moduleIdentifier = pair.Key;
					string moduleType = pair.Value;
					
					ConnectorType connector = null;
					
					// Templates are looked up by the runtime type of the concrete manager, so
					// factories must be registered under that exact type.
					var templates = PluginRegistry.GetModuleTemplates(GetType());
					
					ModuleDescriptor descriptor;
					if(templates != null && templates.TryGetValue(moduleType, out descriptor))
						connector = descriptor.FactoryFunc(moduleIdentifier, moduleType) as ConnectorType;
					
					if(connector == null)
						connector = CreateDummyConnector(moduleIdentifier);
					
					// A metaconfig connector is appended while every other connector is inserted
					// at the front. Metaconfig connectors therefore come last, and the others
					// appear in reverse enumeration order. Example: A, M (metaconfig), B gives B,
					// A, M.
					if(connector.ModuleType.Equals("metaconfig"))
						connectors.Add(connector);
					else
						connectors.Insert(0, connector);
				}
			
				// chaining backends
				
				if(connectors.Count == 0)
				{
					// With no configured modules a single dummy connector is used, so GetModule
					// without an identifier still finds exactly one module.
					string moduleIdentifier = "DummyModule";
					ConnectorType connector = CreateDummyConnector(moduleIdentifier);
					
					connectors.Insert(0, connector);
				}
				
				foreach(ConnectorType connector in connectors)
				{
					// A connector whose Create fails is disposed and replaced by a dummy under the
					// same identifier, so every configured identifier ends up active.
					if(!connector.Create())
					{
						ConnectorType dummyConnector = CreateDummyConnector(connector.ModuleIdentifier);
						dummyConnector.Create();
						mActiveModules.Add(dummyConnector.ModuleIdentifier, dummyConnector);
						connector.Dispose();
					}
					else 
					{
						mActiveModules.Add(connector.ModuleIdentifier, connector);
					}
				}

				// Init starts only after every connector has been created and stored.
				foreach(ConnectorType connector in mActiveModules.Values)
					connector.Init();	

				IsInitialized = true;
			}
		}
		
		/// <summary>
		/// Leaves the static instance field set; DestroyInstance or Unity's null check is what
		/// makes Instance build a new manager.
		/// </summary>
		public virtual void Dispose()
		{
			foreach(AbstractBackendConnector connector in mActiveModules.Values)
				connector.Dispose();
		
			mActiveModules.Clear();
			mConfiguredModules.Clear();
			mDelegates.Clear();
			mDefaultDelegates.Clear();
			mBackendData.Clear();
			
			IsInitialized = false;
			
			this.gameObject.name = string.Empty;
			GameObject.Destroy(this.gameObject);
		}
		
		public void CreateModule(string moduleIdentifier, string moduleType)
		{
			CreateModule(moduleIdentifier, moduleType, Platform.ALL);
		}
		
		public void CreateModule(string moduleIdentifier, string moduleType, Platform platform)
		{
			if(platform == Platform.ALL || platform == Framework.GetPlatform())
			{
				// Removing before adding lets a repeated identifier replace its type instead of
				// throwing; modules for another platform are ignored.
				mConfiguredModules.Remove(moduleIdentifier);
				mConfiguredModules.Add(moduleIdentifier, moduleType);
			}
		}
	
		public void SetBackendData(string moduleIdentifier, string key, string value)
		{
			// Ignored once the manager is initialized, and for a null key or identifier; a
			// repeated key overwrites the old value.
			if(!IsInitialized)
			{
				if(key != null && moduleIdentifier != null)
				{
					Dictionary<string, string> data;
					
					if(!mBackendData.TryGetValue(moduleIdentifier, out data))
					{
						data = new Dictionary<string, string>();
						mBackendData.Add(moduleIdentifier, data);
					}
					
					data.Remove(key);
					data.Add(key, value);
				}
			}
		}
	
		public void SetBackendData(string moduleIdentifier, string key, string value, Platform platform)
		{
			if((platform == Platform.ALL) || (Framework.GetPlatform() == platform))
				SetBackendData(moduleIdentifier, key, value);
		}
	
		public Dictionary<string, string> GetBackendData(string moduleIdentifier)
		{
			Dictionary<string, string> data;
			
			// Returns the stored dictionary itself, so a caller's changes affect the stored data;
			// an unknown identifier gets a new empty dictionary that is not stored.
			if(mBackendData.TryGetValue(moduleIdentifier, out data))
				return data;
				
			return new Dictionary<string, string>();
		}
	
		#region dispatcher
	
		public List<DelegateType> GetDelegates(string moduleIdentifier)
		{
			// Identifiers without a list of their own fall back to the default listeners.
			if(!string.IsNullOrEmpty(moduleIdentifier) && mDelegates.ContainsKey(moduleIdentifier))
				return mDelegates[moduleIdentifier];
				
			return mDefaultDelegates;
		}
	
		public void AddDelegate(DelegateType newDelegate, string moduleIdentifier = null)
		{
			if(newDelegate == null) return;
		
			// A null or empty identifier targets the default list; a delegate already in the
			// target list is not added again.
			if(string.IsNullOrEmpty(moduleIdentifier))
			{
				if(!mDefaultDelegates.Contains(newDelegate))
					mDefaultDelegates.Add(newDelegate);
			}
			else
			{
				if(!mDelegates.ContainsKey(moduleIdentifier))
				{
					List<DelegateType> list = new List<DelegateType>();
					list.Add(newDelegate);
					mDelegates.Add(moduleIdentifier, list);
				}
				else if(!mDelegates[moduleIdentifier].Contains(newDelegate))
				{
					mDelegates[moduleIdentifier].Add(newDelegate);
				}
			}
		}
	
		public void RemoveDelegate(DelegateType delegateToRemove, string moduleIdentifier = null)
		{
			if(delegateToRemove == null) return;
			
			if(string.IsNullOrEmpty(moduleIdentifier))
			{
				mDefaultDelegates.Remove(delegateToRemove);
			}
			else
			{
				List<DelegateType> list;
				if(mDelegates.TryGetValue(moduleIdentifier, out list))
				{
					list.Remove(delegateToRemove);
				}
			}
		}
		
		public void RemoveDelegates(string moduleIdentifier = null)
		{
			if(string.IsNullOrEmpty(moduleIdentifier))
			{
				mDefaultDelegates.Clear();
			}
			else
			{
				if(mDelegates.ContainsKey(moduleIdentifier))
				{
					// Clearing keeps the module's now-empty list, so GetDelegates then returns
					// that empty list rather than the defaults.
					mDelegates[moduleIdentifier].Clear();
				}
			}
		}
	
		public ConnectorType GetModule(string moduleIdentifier)
		{
			if(string.IsNullOrEmpty(moduleIdentifier))
			{
				// Without an identifier there must be exactly one active module, otherwise
				// ArgumentException is thrown; an unknown identifier returns null.
				if(mActiveModules.Count != 1)
					throw new System.ArgumentException("There are " + mActiveModules.Count + " modules registered, but no module identifier has been provided");
				
				Dictionary<string, ConnectorType>.Enumerator enumerator = mActiveModules.GetEnumerator();
				
				if(enumerator.MoveNext())
					return enumerator.Current.Value;
				
				return null;
			}
			
			ConnectorType value = null;
			if(mActiveModules.TryGetValue(moduleIdentifier, out value))
				return value;
			
			return null;
		}
		
		public string GetModuleType(string moduleIdentifier)
		{
			// An unknown identifier gives an empty string; a missing identifier while several
			// modules are active throws through GetModule.
			ConnectorType module = GetModule(moduleIdentifier);
			if(module != null)
				return module.ModuleType;
			return string.Empty;
		}
		
		public List<string> GetModules()
		{
			List<string> list = new List<string>();
			foreach(string identifier in mActiveModules.Keys)
				list.Add(identifier);
			
			return list;
		}
	
		#endregion
		#endregion
		
		#region fields
		
		protected bool IsInitialized { get; private set; }
		
		private Dictionary<string, Dictionary<string, string>> mBackendData;
		/// <summary>
		/// Maps identifier to module type; filled by CreateModule and read by Init.
		/// </summary>
		private Dictionary<string, string> mConfiguredModules;
		/// <summary>
		/// Maps identifier to the connector created by Init, including dummy replacements.
		/// </summary>
		private Dictionary<string, ConnectorType> mActiveModules;
		private Dictionary<string, List<DelegateType>> mDelegates;
		private List<DelegateType> mDefaultDelegates;
			
		#endregion
	}
}
