/*
 * Defines the common lifecycle for minigames. SetData resets the result to Bad, stores the
 * duration and end callback, and calls SetParam. GameInit stores the panel, and subclasses supply
 * the start, value and close behaviour. GameEnd invokes the stored callback if one was given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZalviMex
{
    public abstract class LittleGameBase : MonoBehaviour
    {
        protected eLittleGameResult MyResult;
        protected float Duration;
        protected List<int> Values;

        protected bool IsPlaying;
        protected Action EndEvent;
        protected LittleGamePanel RootPanel;

        public eLittleGameResult GetResult()
        {
            return MyResult;
        }

        public abstract int GetValue();

        public virtual void SetData(float inTime, JSONObject inParam, Action inCallback)
        {
            MyResult = eLittleGameResult.Bad;
            Duration = inTime;
            SetParam(inParam);
            EndEvent = inCallback;
        }

        protected virtual void SetParam(JSONObject inParam)
        {
            // Values is always replaced, so it is an empty list when the parameters have no Values
            // field.
            Values = new List<int>();
            if (!inParam.HasField("Values"))
            {
                return;
            }

            var valueObj = inParam["Values"];
            for (int i = 0; i < valueObj.Count; i++)
            {
                Values.Add(valueObj[i].IntNum);
            }
        }

        public virtual void GameInit(LittleGamePanel inPanel)
        {
            RootPanel = inPanel;
        }

        public abstract void GameStart();

        protected virtual void GameEnd()
        {
            if (EndEvent != null)
            {
                EndEvent();
            }
        }

        public virtual bool AutoReturn => true;

        public virtual void DoManualReturn()
        {
        }

        public abstract void ClosePanel();
    }
}
