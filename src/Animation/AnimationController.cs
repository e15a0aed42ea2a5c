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
        public abstract void SetAnimation(string animationName, bool loop, float timeScale, Action finishCallback, Action<GaldetroEventParameter> eventCallback);
    }

}
