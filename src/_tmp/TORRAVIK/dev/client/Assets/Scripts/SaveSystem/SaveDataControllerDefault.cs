using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System;

public class SaveDataControllerDefault : SaveDataController {

	#region Constructor

	public SaveDataControllerDefault ( ) {
	}

	#endregion

	#region Methods

	public override void Save (SaveDataContainer saveDataContainer, string path) {
		if ( saveDataContainer != null && !string.IsNullOrEmpty(path) ) {
			try {
				XmlSerializer xmlSerializer = new XmlSerializer( typeof(SaveDataContainer) );
				XmlSerializerNamespaces namesp = new XmlSerializerNamespaces();
				namesp.Add("", "");
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.OmitXmlDeclaration = true;
				settings.Indent = true;

				if (File.Exists(path)){
					File.Delete(path);
				}
				using ( FileStream fileStream = File.OpenWrite( path )) {
					using ( XmlWriter xmlWriter = XmlWriter.Create( fileStream, settings )) {
						xmlSerializer.Serialize( xmlWriter, saveDataContainer , namesp);
					}
				}
			}
			catch ( Exception e ) {
				DebugTORDALOR.LogException( e );
			}
		}
	}

	public override SaveDataContainer Load (string path) {
		if ( !string.IsNullOrEmpty( path ) && File.Exists( path ) ) {
			try {
				XmlSerializer xmlSerializer = new XmlSerializer( typeof(SaveDataContainer) );
				using ( FileStream fileStream = File.OpenRead( path )) {
					return xmlSerializer.Deserialize( fileStream ) as SaveDataContainer;
				}
			}
			catch ( Exception e ) {
				DebugTORDALOR.LogException(e);
				return null;
			}
		} else {
			return null;
		}
	}

	#endregion
}
