/*
 * Gathers every TweenBase component on this GameObject at Awake and buckets them by TweenId, so
 * Play and Stop can start or halt a whole bucket at once. Several tweens may share an id, and each
 * call forwards to the tweens' own PlayTween or StopTween.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AFramework
{
    public class TweenGroup : MonoBehaviour
    {
        Dictionary<int, List<TweenBase>> tweenDictionary = new Dictionary<int, List<TweenBase>>();

        TweenBase[] tweens;

        private void Awake()
        {
            Init();
        }

        public void Init()
        {
            tweens = GetComponents<TweenBase>();

            for (int i = 0; i < tweens.Length; i++)
            {
                // The first tween seen with an id creates that id's list, and later ones append to
                // it.
                if(!tweenDictionary.ContainsKey(tweens[i].TweenId))
                {
                    tweenDictionary.Add(tweens[i].TweenId, new List<TweenBase>());
                }

                tweenDictionary[tweens[i].TweenId].Add(tweens[i]);
            }
        }

        /// <summary>
        /// An id with no tweens is ignored, with no error.
        /// </summary>
        public void Play(int groupId)
        {
            if(tweenDictionary.ContainsKey(groupId))
            {
                for (int i = 0; i < tweenDictionary[groupId].Count; i++)
                {
                    tweenDictionary[groupId][i].PlayTween();
                }
            }
        }

        public void Stop(int groupId)
        {
            if(tweenDictionary.ContainsKey(groupId))
            {
                for (int i = 0; i < tweenDictionary[groupId].Count; i++)
                {
                    tweenDictionary[groupId][i].StopTween();
                }
            }
        }
    }
}
