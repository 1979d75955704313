/*
 * Shows one randomly picked decoration: Awake caches the container's child objects, and Random
 * activates one of them.
 */
using System.Linq;
using UnityEngine;

public class UIDecoredItem : MonoBehaviour
{
    [SerializeField]
    private GameObject decorationsContainer;

    private GameObject[] decorations;

    private void Awake()
    {
        this.decorations = this.decorationsContainer.transform.GetChildren().Select(t => t.gameObject).ToArray();
    }

    public void Random()
    {
        // Integer Range excludes the max, so with 3 children lRandom is 0, 1 or 2 and exactly one
        // stays active.
        int lRandom = UnityEngine.Random.Range(0, this.decorations.Length);

        for(int i = 0; i < this.decorations.Length; i++)
        {
            this.decorations[i].SetActive(lRandom == i);
        }
    }
}
