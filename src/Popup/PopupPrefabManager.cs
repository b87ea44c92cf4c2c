/*
 * Creates and pools popup instances. Awake fills a table that maps each popup type to a Resources
 * path and keeps this manager across scene loads. GetPopupBaseByType first reuses a pooled
 * instance of that type that is not in use. Otherwise it loads and instantiates the prefab, calls
 * Init once, and adds the instance to the pool. Entries are only ever added to the pool here, so
 * it grows to the largest number of popups of one type that are claimed at the same time.
 */
namespace Popup {
    public class PopupPrefabManager : UnityEngine.MonoBehaviour {
        private System.Collections.Generic.List<PopupPrefab> m_popupPrefabList;

        protected System.Collections.Generic.List<PopupPrefab> m_popupPoolingList;
        protected System.Collections.Generic.List<PopupPrefab> PopupPoolingList {
            get {
                // Created on first access, so the pool works even before anything has been pooled.
                if (this.m_popupPoolingList == null) {
                    this.m_popupPoolingList = new System.Collections.Generic.List<PopupPrefab>();
                }
                return this.m_popupPoolingList;
            }
        }
        protected void Init() {
            this.m_popupPrefabList = new System.Collections.Generic.List<PopupPrefab>();
            this.m_popupPrefabList.Clear();
            // Every table entry has no instance and a minimum pooling amount of 1.
            this.m_popupPrefabList.Add(new PopupPrefab(null, PopupType.SETTINGS, 1, ResourcesConfig.PREFAB_PATH_POPUP_SETTINGS));
            this.m_popupPrefabList.Add(new PopupPrefab(null, PopupType.SHOP, 1, ResourcesConfig.PREFAB_PATH_POPUP_SHOP));
            this.m_popupPrefabList.Add(new PopupPrefab(null, PopupType.PAUSE, 1, ResourcesConfig.PREFAB_PATH_POPUP_PAUSE));
            this.m_popupPrefabList.Add(new PopupPrefab(null, PopupType.GAME_OVER, 1, ResourcesConfig.PREFAB_PATH_POPUP_GAME_OVER));
            this.m_popupPrefabList.Add(new PopupPrefab(null, PopupType.POWER, 1, ResourcesConfig.PREFAB_PATH_POPUP_POWER));
            this.m_popupPrefabList.Add(new PopupPrefab(null, PopupType.MORE_COINS, 1, ResourcesConfig.PREFAB_PATH_POPUP_MORE_COINS));
            this.m_popupPrefabList.Add(new PopupPrefab(null, PopupType.UNLOCK_ITEMS, 1, ResourcesConfig.PREFAB_PATH_POPUP_UNLOCK_ITEMS));
            this.m_popupPrefabList.Add(new PopupPrefab(null, PopupType.WATCH_ADS, 1, ResourcesConfig.PREFAB_PATH_POPUP_WATCH_ADS));
        }
        private void Awake() {
            this.Init();
            UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        }
        public PopupBase GetPopupBaseByType(PopupType type) {
            PopupBase fromPoolingList = this.GetFromPoolingList(type);
            if (fromPoolingList != null) {
                // Writes the requested type onto the reused instance before returning it.
                fromPoolingList.popupType = type;
                return fromPoolingList;
            }
            foreach (PopupPrefab current in this.m_popupPrefabList) {
                if (current.m_popupType.Equals(type)) {
                    // Loads the prefab by its table path, clones it, and takes its PopupBase
                    // component.
                    PopupBase popupBase = (UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(current.m_prefabUri)) as UnityEngine.GameObject).GetComponent<PopupBase>();
                    popupBase.Init();
                    popupBase.popupType = type;
                    // The pool entry stores the live instance, so its path is left empty.
                    this.PopupPoolingList.Add(new PopupPrefab(popupBase, type, current.m_minPoolingAmount, string.Empty));
                    return popupBase;
                }
            }
            // Reached only when the type has no table entry.
            return null;
        }
        /// <summary>
        /// Counts the pooled entries of the type, then returns the first one not in use, unless
        /// that count is below the entry's minimum. With the table's minimum of 1, any free entry
        /// is returned. A minimum of 2 with a single pooled instance would return null and force a
        /// new instance.
        /// </summary>
        protected PopupBase GetFromPoolingList(PopupType type) {
            int pooledCount = 0;
            foreach (PopupPrefab current in this.PopupPoolingList) {
                if (current.m_popupType.Equals(type)) {
                    pooledCount++;
                }
            }
            foreach (PopupPrefab current in this.PopupPoolingList) {
                if (current.m_popupType.Equals(type)) {
                    // Skips instances still claimed between ReadyThePop and TerminatePop.
                    if (current.m_popupBase.IsUsing()) {
                        continue;
                    }
                    if (pooledCount < current.m_minPoolingAmount) {
                        return null;
                    }
                    return current.m_popupBase;
                }
            }
            return null;
        }
    }
}
