/*
 * Saves and loads SaveDataContainer as indented XML with no declaration. Save does nothing when
 * given a null container or empty path. Otherwise it writes a ".tmp" file and then replaces the
 * target. A serialization exception leaves the old file untouched and raises the failure event.
 * Load returns null without raising an event when the path is empty or the file is missing, and
 * returns null after the failure event when reading throws.
 */
using UnityEngine;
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
				// An empty prefix/namespace pair stops the serializer from adding the default xsi
				// and xsd namespace declarations to the root element.
				namesp.Add("", "");
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.OmitXmlDeclaration = true;
				settings.Indent = true;

				string tempPath = path + ".tmp";
				using ( FileStream fileStream = File.Create( tempPath )) {
					using ( XmlWriter xmlWriter = XmlWriter.Create( fileStream, settings )) {
						xmlSerializer.Serialize( xmlWriter, saveDataContainer , namesp);
					}
				}
				if (File.Exists(path)){
					File.Delete(path);
				}
				File.Move( tempPath, path );
				OnSuccess();
			}
			catch ( Exception e ) {
				Debug.LogException( e );
				OnFailure();
			}
		}
	}

	public override SaveDataContainer Load (string path) {
		if ( !string.IsNullOrEmpty( path ) && File.Exists( path ) ) {
			try {
				XmlSerializer xmlSerializer = new XmlSerializer( typeof(SaveDataContainer) );
				using ( FileStream fileStream = File.OpenRead( path )) {
					SaveDataContainer saveDataContainer = xmlSerializer.Deserialize( fileStream ) as SaveDataContainer;
					OnSuccess();
					return saveDataContainer;
				}
			}
			catch ( Exception e ) {
				Debug.LogException(e);
				OnFailure();
				return null;
			}
		} else {
			return null;
		}
	}

	#endregion
}
