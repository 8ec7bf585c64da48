using System;
using UnityEngine;

[Serializable]
public class ScrollGuiContainer : MonoBehaviour
{
    /// <summary>
    /// Starts at a random height from 1 to 2. Random.Range with ints excludes the maximum, so the x
    /// factor is -1 or 0, never +1.
    /// </summary>
    public virtual void Start()
    {
        float height = UnityEngine.Random.Range(1.0f, 2.0f);
        Vector3 position = this.transform.position;
        position.x = (height * UnityEngine.Random.Range(-1, 1));
        position.y = height;
        this.transform.position = position;
    }

    public virtual void Update()
    {
        // The lerp factor Time.timeSinceLevelLoad / 2 reaches 1 two seconds after level start.
        // After that each frame snaps straight to the origin, and then only this component is
        // destroyed.
        if ((this.transform.position != Vector3.zero))
        {
            Vector3 position = this.transform.position;
            position.x = Mathf.Lerp(position.x, 0, (Time.timeSinceLevelLoad / 2));
            position.y = Mathf.Lerp(position.y, 0, (Time.timeSinceLevelLoad / 2));
            this.transform.position = position;
        }
        else
        {
            Destroy(this);
        }
    }
}
