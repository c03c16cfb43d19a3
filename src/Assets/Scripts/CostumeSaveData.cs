/*
 * Save record for one costume id; the empty constructor lets XmlSerializer create instances.
 */
using System.Xml.Serialization;

[System.Serializable]
public class CostumeSaveData {

	#region Constructor

	public CostumeSaveData () {
	}

	public CostumeSaveData (int id) {
		this.id = id;
	}

	#endregion

	#region Properties

    public int id { get; set; }

	#endregion

}
