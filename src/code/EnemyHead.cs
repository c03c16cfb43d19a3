/*
 * Hides itself and a particle object it spawns as soon as it awakes. Once the head is active
 * again, it counts up its lifetime, shows the particles at its position during the last 0.1
 * seconds, and then destroys itself together with its root object.
 */
using UnityEngine;

public class EnemyHead : MonoBehaviour {
    [SerializeField]
    private float destroyTime = 4f;
    [SerializeField]
    private GameObject destroyedParticleSystem;

    private float timer;
    private bool particlesCreated = false;
    private GameObject createdPartSystem;

    private void Awake() {
        GetComponent<Rigidbody2D>().isKinematic = false;
        createdPartSystem = Instantiate(destroyedParticleSystem, this.transform.position, Quaternion.identity) as GameObject;
        createdPartSystem.SetActive(false);
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        // Dividing by the time scale cancels slow motion, so the lifetime passes in about real
        // seconds.
        timer += Time.deltaTime / Time.timeScale;

        if(timer > destroyTime - 0.1f) {
            CreateParticleSystem();
        }

        if(timer > destroyTime) {
            Destroy(this.gameObject);
            Destroy(transform.root.gameObject);
        }

    }

    private void CreateParticleSystem() {
        if(!particlesCreated) {
            particlesCreated = true;
            createdPartSystem.SetActive(true);
        }
        // Keeps the particles on the head every frame of the final 0.1 seconds, not just the first
        // one.
        if(createdPartSystem != null) {
            createdPartSystem.transform.position = this.transform.position;
        }
    }
}
