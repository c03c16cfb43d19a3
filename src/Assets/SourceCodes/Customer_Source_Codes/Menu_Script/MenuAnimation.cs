/*
 * Holds an inspector-set list of tween entries, each with a delay, a duration and flags, plus an
 * overall start delay. Subclasses can override GetAnimation to return a different list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MenuAnimation : MonoBehaviour
{
	[Serializable]
    public class MenuAnimationStruct
    {
        public UITweener tps;
        public float startDelay;
        public float duration;
        public bool excludeFromAnimationDown;
        public bool keepDelayAndDuration;
    }

    public float startDelay;

    [SerializeField]
    private List<MenuAnimationStruct> animation;


    public virtual List<MenuAnimationStruct> GetAnimation()
    {
        return animation;
    }

}
