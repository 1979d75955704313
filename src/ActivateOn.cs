/*
 * Switches chosen GameObjects on or off during this component's Awake or Start. This lets some
 * objects be set before every script's Awake has run and others after.
 */
using System;
using System.Linq;
using UnityEngine;

public class ActivateOn : MonoBehaviour
{
    public enum Phase
    {
        Awake,
        Start,
    }

    [Serializable]
    public class ActivableObject
    {
        public Phase phase = Phase.Awake;
        public GameObject target = null;
        public bool status = true;
    }

    [SerializeField]
    private ActivableObject[] targets;

    private void Awake()
    {
        SetObjects(Phase.Awake);
    }

    private void Start()
    {
        SetObjects(Phase.Start);
    }

    private void SetObjects(Phase phase)
    {
        // The targets array and each entry's target must be assigned; a null array or null target
        // throws here.
        foreach (var activable in targets.Where(t => t.phase == phase))
        {
            activable.target.SetActive(activable.status);
        }
    }
}
