using UnityEngine;

public class Truck : MonoBehaviour
{
    public Transform pos;
    public GameObject bombObj;
    // Start is called before the first frame update
    void Start()
    {
        // First attack comes 10 seconds after start, then every 10 seconds.
        InvokeRepeating("Attack",10f,10f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Attack(){
      GetComponent<Animator>().SetTrigger("Attack");
    }
    /// <summary>
    /// Spawns the bomb at pos, fired from the Attack animation rather than the timer.
    /// </summary>
    public void ThrowBomb(){   
        Instantiate(bombObj,pos.position, transform.rotation);  
    }
}
