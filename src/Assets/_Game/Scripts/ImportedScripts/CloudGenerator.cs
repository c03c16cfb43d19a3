/*
 * Scatters random cloud prefabs along a row from x = -10 up to LevelWidth + 20, in random steps of
 * 1 to 3 metres. Each cloud gets a random depth that sets its transparency. It is reparented
 * beside the generator, loses its Cloud component and goes on the Background sorting layer. Only
 * the nearest clouds keep their colliders.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour
{
    [SerializeField]
    private GameObject[] cloudPrefabs;

    public void GenerateClouds()
    {
	    float levelHeight = LevelController.instance.LevelHeight;
	    float levelWidth = LevelController.instance.LevelWidth + 20; // overlap on each side
        float position = -10;

		int layerCountCounter = 0;
        
		while(position < levelWidth)
		{
			// The height lands between levelHeight - 2.5 and levelHeight - 1.
			float heightOffset = -2 + Random.Range(-0.5f, 1f);
			position += Random.Range(1f, 3f); // 1 - 3 meters offset

	        try
	        {
                // The integer Random.Range excludes its maximum, so z is 1 to 9.
                GameObject createdCloud = Instantiate(GetRandomCloudPrefab(), new Vector3(position, levelHeight + heightOffset, Random.Range(1, 10)), transform.rotation) as GameObject;
                createdCloud.transform.GetComponent<SpriteRenderer>().color = new Color(1,1,1,SoccerUtilities.MapValueRange(createdCloud.transform.position.z, 0.5f, 1.0f, 10f, 1f));
                createdCloud.transform.parent = this.transform.parent;
		        Destroy(createdCloud.GetComponent<Cloud>());
		        createdCloud.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
                // Only clouds at depth 1 or 2 keep their BoxCollider2D components.
                if (createdCloud.transform.position.z > 2f)
                {
                    BoxCollider2D[] myColliders = createdCloud.transform.GetComponents<BoxCollider2D>();
                    foreach (BoxCollider2D col in myColliders)
                    {
                        Destroy(col);
                    }
                }
		        createdCloud.GetComponent<SpriteRenderer>().sortingOrder = layerCountCounter;
		        // Sorting order cycles 0, 1, 2, 3, 4, then back to 0.
		        if(layerCountCounter > 3)
		            layerCountCounter = 0;
		        else
		            layerCountCounter++;
	        }
	        catch (System.Exception)
	        {
		        // With an empty cloudPrefabs, GetRandomCloudPrefab returns null. The exception
		        // from instantiating it, or from any other step, ends generation.
		        Debug.LogWarning("No cloud prefabs assigned to the cloud generator. Please ensure that there is at least one prefab assigned.");
		        break;
	        }
		}
	}

    private GameObject GetRandomCloudPrefab()
    {
        return cloudPrefabs.Length > 0 ? cloudPrefabs[Random.Range(0, cloudPrefabs.Length)] : null;
    }
}
