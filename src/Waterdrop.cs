using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


    /// <summary>
    /// Remembers the UI element's starting position and puts it back on any frame where its Image
    /// is fully unfilled, so an emptied drop returns to where it began. Off destroys the object
    /// after time seconds when it is run as a coroutine.
    /// </summary>
    public class Waterdrop : MonoBehaviour
    {
        private Vector3 Pos;

        public float time = 1.0f;
        private void Start()
        {
            Pos = gameObject.GetComponent<RectTransform>().position;
        }

        private void Update()
        {
            if (GetComponent<Image>().fillAmount == 0)
            {
                GetComponent<RectTransform>().position = Pos;
            }
        }

        IEnumerator Off()
        {

            yield return new WaitForSeconds(time);
            Destroy(this.gameObject);
        }



    }
