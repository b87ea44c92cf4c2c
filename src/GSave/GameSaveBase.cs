/*
 * Base for persisted save sections: each subclass names its storage key through GetPrefsSavedKey,
 * and the shared helpers read, write and test a string under that key with ES2. LoadAndCreate is
 * the entry point: it stores the id and listener, seeds and saves defaults when nothing usable is
 * stored, then calls the overridable Load. Subclasses override Load to parse the stored JSON and
 * finish by calling base.Load, which reports completion.
 */
using LitJson;
using System;
using UnityEngine;

namespace GSave
{
    public abstract class GameSaveBase
    {
        /// <summary>
        /// Set by LoadAndCreate and fired with mId by the base Load, so it must be assigned before
        /// Load runs.
        /// </summary>
        protected Action<int> OnLoadCompletedDelegate;
        protected int mId;

        public abstract int LatestVersionCode();
        public abstract void InitDefault();
        public abstract void Save();
        public abstract string GetPrefsSavedKey();

        public int versionCode = 1;

        /// <summary>
        /// Ignores its arguments and reports the id stored by LoadAndCreate; nothing happens when
        /// no listener was given.
        /// </summary>
        protected virtual void Load(int id, Action<int> OnLoadCompleteListener)
        {
            if (OnLoadCompletedDelegate != null)
                OnLoadCompletedDelegate(mId);
        }

        public virtual string GetPrefsSavedData()
        {
            return ES2.Load<string>(GetPrefsSavedKey());
        }

        public virtual void SetPrefsSavedData(string data)
        {
            ES2.Save<string>(data, GetPrefsSavedKey());
        }

        public virtual bool IsHaveSavedData()
        {
            if (ES2.Exists(GetPrefsSavedKey()))
            {
                string data = ES2.Load<string>(GetPrefsSavedKey());
                // A key that exists but stores an empty string counts as having no data.
                if (!data.Equals(string.Empty))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        public virtual void LoadAndCreate(int id, Action<int> OnLoadCompleteListener)
        {
            mId = id;
            OnLoadCompletedDelegate = OnLoadCompleteListener;

            // Defaults are saved before Load, so Load always finds a string to parse.
            if (!IsHaveSavedData())
            {
                Debug.LogError("Save file not found. Created one for it");
                InitDefault();
                Save();
                Load(id, OnLoadCompleteListener);
            }
            else
            {
                Load(id, OnLoadCompleteListener);
            }
        }

        public virtual void DebugLogLoad()
        {
            string json = JsonMapper.ToJson(this);
            Debug.Log(GetType().Name + " Load > " + json);
        }

        public virtual void DebugLogSave()
        {
            string json = JsonMapper.ToJson(this);
            Debug.Log(GetType().Name + " Save > " + json);
        }

        protected virtual void OverrideToLatestVersionCode()
        {
            versionCode = LatestVersionCode();
        }
    }
}
