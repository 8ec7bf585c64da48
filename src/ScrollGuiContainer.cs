using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ScrollGuiContainer : MonoBehaviour
{
    public ScrollGuiContainer()
    {
    }

    /// <summary>
    /// Starts at a random height from 1 to 2. Random.Range with ints excludes the maximum, so the x
    /// factor is -1 or 0, never +1.
    /// </summary>
    public virtual void Start()
    {
        float f = UnityEngine.Random.Range(1.0f, 2.0f);
        float x = (f * UnityEngine.Random.Range(-1, 1));
        Vector3 temp_0 = this.transform.position;
        temp_0.x = x;
        this.transform.position = temp_0;
        float y = f;
        Vector3 temp_1 = this.transform.position;
        temp_1.y = y;
        this.transform.position = temp_1;
    }

    public virtual void Update()
    {
        // The lerp factor Time.timeSinceLevelLoad / 2 reaches 1 two seconds after level start.
        // After that each frame snaps straight to the origin, and then only this component is
        // destroyed.
        if ((this.transform.position != Vector3.zero))
        {
            float x = Mathf.Lerp(this.transform.position.x, 0, (Time.timeSinceLevelLoad / 2));
            Vector3 temp_0 = this.transform.position;
            temp_0.x = x;
            this.transform.position = temp_0;
            float y = Mathf.Lerp(this.transform.position.y, 0, (Time.timeSinceLevelLoad / 2));
            Vector3 temp_1 = this.transform.position;
            temp_1.y = y;
            this.transform.position = temp_1;
        }
        else
        {
            Destroy(this);
        }
    }

    public virtual void Main()
    {
    }
}
