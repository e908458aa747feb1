using UnityEngine;
using UnityEngine.SceneManagement;
public class FollowScript : MonoBehaviour
{
    public Transform targetObj;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
      
      // Moves at 10 units per second and never overshoots the target.
      transform.position = Vector3.MoveTowards(transform.position,targetObj.position, 10 * Time.deltaTime);
    }

   
}
