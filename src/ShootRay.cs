using UnityEngine;

public class ShootRay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each enemy trigger entry costs 1 damage; enemies need an EnemyDamage component.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.tag=="Enemy"){
            col.gameObject.GetComponent<EnemyDamage>().TakeDamage(1);
        }
    }
}
