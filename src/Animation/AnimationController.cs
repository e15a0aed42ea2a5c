/*
 * Abstract base that starts a named animation and reports its end and its events through
 * callbacks.
 */
using UnityEngine;
using System;

namespace GALDETRO.Animation
{

    public abstract class AnimationController : MonoBehaviour
    {
        public abstract void SetAnimation(string animationName, bool loop = false, float timeScale = 1f, Action finishCallback = null, Action<GaldetroEventParameter> eventCallback = null);
    }

}
