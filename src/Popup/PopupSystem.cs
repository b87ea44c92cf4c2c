/*
 * Singleton, created on first access, that keeps an ordered list of popups and treats index 0 as
 * the one being shown. OpenPop gets an instance from PopupPrefabManager, parents it under the
 * manager and places it in front of the UI camera. It then queues the popup, shows it at once
 * ahead of the current one, or slots it right after the current one. When a popup finishes
 * closing, PopupMain.TerminatePop removes it and calls CheckNextPop, which opens the new front
 * entry or clears the running flag.
 */
namespace Popup {
    public class PopupSystem {
        private const string POPUP_PREFAB_MANAGER = "Prefabs/Popup/PopupPrefabManager";

        protected PopupPrefabManager m_popupPrefabManager;

        private static PopupSystem m_instance;

        protected bool m_popUpRunning;

        protected System.Collections.Generic.List<IPopupBase> m_popList;

        /// <summary>
        /// Name given to the manager object each time it is first looked up.
        /// </summary>
        private string POPUP_SYSTEM_NAME = "PopupSystem";
        public PopupSystem() {
            this.Init();
        }
        protected PopupPrefabManager PrefabManager {
            get {
                // Reuses a manager already in the scene. Otherwise it instantiates the manager
                // prefab under the object tagged as the UI canvas, so an object with that tag must
                // exist.
                if (this.m_popupPrefabManager == null) {
                    this.m_popupPrefabManager = (PopupPrefabManager)UnityEngine.Object.FindObjectOfType(typeof(PopupPrefabManager));
                    if (this.m_popupPrefabManager == null) {
                        UnityEngine.GameObject original = UnityEngine.Resources.Load(ResourcesConfig.PREFAB_PATH_POPUP_MANAGER, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
                        UnityEngine.GameObject managerObject = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(original);
                        this.m_popupPrefabManager = managerObject.GetComponent<PopupPrefabManager>();
                        UnityEngine.GameObject canvas = UnityEngine.GameObject.FindGameObjectWithTag(KeyConfig.TAG_UI_CANVAS);
                        this.m_popupPrefabManager.transform.SetParent(canvas.transform);
                        this.m_popupPrefabManager.transform.localScale = UnityEngine.Vector3.one;
                    }
                    this.m_popupPrefabManager.name = this.POPUP_SYSTEM_NAME;
                }
                return this.m_popupPrefabManager;
            }
        }
        public static PopupSystem Instance {
            get {
                if (PopupSystem.m_instance == null) {
                    PopupSystem.m_instance = new PopupSystem();
                }
                return PopupSystem.m_instance;
            }
        }
        protected void Init() {
            this.m_popList = new System.Collections.Generic.List<IPopupBase>();
        }
        public bool HasPopStack() {
            // Counts hidden and waiting popups too, not only visible ones.
            return this.m_popList.Count > 0;
        }
        public bool HasAnyPopAppear() {
            for (int i = 0; i < this.m_popList.Count; i++) {
                if (this.m_popList[i].IsActive()) {
                    return true;
                }
            }
            return false;
        }
        public void TerminateAllPop() {
            // Copies the list to an array first, because each CloseThePopImmediately ends in
            // TerminatePop, which removes from m_popList during the loop.
            IPopupBase[] pops = this.m_popList.ToArray();
            for (int i = 0; i < pops.Length; i++) {
                pops[i].CloseThePopImmediately();
            }
        }
        public void CloseFirstPopUp() {
            // Acts only when the front popup is visible. CloseThePop animates out and then
            // terminates.
            if (this.m_popList.Count > 0 && this.m_popList[0].IsActive()) {
                this.m_popList[0].CloseThePop();
            }
        }
        public void CloseFirstPopupWithButtonSimulate() {
            // Goes through the close button, so a subclass's listener and the animation guard
            // still apply.
            if (this.m_popList.Count > 0 && this.m_popList[0].IsActive()) {
                this.m_popList[0].DispatchButtonCloseListener();
            }
        }
        private static string POP_CAMERA_TAG = KeyConfig.TAG_UI_CAMERA;

        /// <summary>
        /// Popups sit this many units further along z than the UI camera.
        /// </summary>
        private static float POPUP_CAMERA_DEPTH = 5f;
        public PopupBase OpenPop(PopupType type, PopupInsertWindowStyle insertStyle = PopupInsertWindowStyle.QUEUE, PopupAnimWindowStyle animStyle = PopupAnimWindowStyle.FROM_TOP) {
            PopupBase popupBase = this.PrefabManager.GetPopupBaseByType(type);
            popupBase.transform.SetParent(this.PrefabManager.transform);
            popupBase.transform.localScale = UnityEngine.Vector3.one;
            // For example, a UI camera at z -10 puts the popup at local z -5.
            popupBase.transform.localPosition = new UnityEngine.Vector3(0f, 0f, this.GetPopupDepthFromUICamera());
            popupBase.SetPopupAnimWindowStyle(animStyle);
            // Deactivates the popup and marks it claimed before any branch below decides whether
            // to open it.
            popupBase.ReadyThePop();
            switch (insertStyle) {
            default:
                // QUEUE, and any style not listed, appends to the end. The popup opens now only if
                // nothing is running, and otherwise waits until CheckNextPop reaches it.
                this.m_popList.Insert(this.m_popList.Count, popupBase);
                if (!this.IsPopRunning) {
                    popupBase.OpenThePop();
                    this.m_popUpRunning = true;
                }
                break;
            case PopupInsertWindowStyle.DIRECT:
                // The current front is hidden but stays listed and claimed, and the new popup
                // takes index 0. When the new popup terminates, CheckNextPop opens the hidden one
                // again.
                if (this.HasAnyPopAppear()) {
                    this.m_popList[0].HideThePop();
                    popupBase.OpenThePop();
                    this.m_popUpRunning = true;
                    this.m_popList.Insert(0, popupBase);
                } else {
                    popupBase.OpenThePop();
                    this.m_popUpRunning = true;
                    this.m_popList.Insert(0, popupBase);
                }
                break;
            case PopupInsertWindowStyle.RIGHT_AFTER_THIS:
                if (this.IsPopRunning) {
                    // Slots the popup in as next in line. For example, list [A, B] while A runs
                    // becomes [A, C, B], and C opens when A terminates.
                    this.m_popList.Insert(1, popupBase);
                } else {
                    this.m_popList.Add(popupBase);
                    popupBase.OpenThePop();
                    this.m_popUpRunning = true;
                }
                break;
            }
            return popupBase;
        }
        public void RemovePopFromList(PopupType type) {
            // Uses the lookup only as a non-null test, and that lookup can claim or instantiate a
            // pooled instance. The loop walks backwards so that RemoveAt does not shift entries it
            // has not visited yet. It removes every entry of the type without closing any of them.
            PopupBase popupBaseByType = this.PrefabManager.GetPopupBaseByType(type);
            if (popupBaseByType != null) {
                for (int i = this.m_popList.Count - 1; i >= 0; i--) {
                    PopupBase popupBase = (PopupBase)this.m_popList[i];
                    if (popupBase.popupType == type) {
                        this.m_popList.RemoveAt(i);
                    }
                }
            }
        }
        public void RemovePopFromList(PopupBase _thePop) {
            // Removes by reference, so only this instance is dropped.
            this.m_popList.Remove(_thePop);
        }
        public void RemoveAllPopups() {
            // Only empties the list. No popup is closed or hidden.
            this.m_popList.Clear();
        }
        public void CheckNextPop() {
            if (this.m_popList.Count > 0) {
                // An entry that is still claimed, such as a popup hidden by DIRECT, is reopened as
                // is. An entry that is not claimed is made ready first.
                if (!this.m_popList[0].IsUsing()) {
                    this.m_popList[0].ReadyThePop();
                }
                this.m_popList[0].OpenThePop();
                this.m_popUpRunning = true;
            } else {
                this.m_popUpRunning = false;
            }
        }
        public PopupBase GetLastPopUp() {
            // Returns the most recently appended entry. On an empty list the index is -1, so the
            // List indexer throws.
            return (PopupBase)this.m_popList[this.m_popList.Count - 1];
        }
        public bool IsPopRunning {
            get {
                return this.m_popUpRunning;
            }
        }
        public float GetPopupDepthFromUICamera() {
            UnityEngine.Camera camera = UnityEngine.GameObject.FindGameObjectWithTag(PopupSystem.POP_CAMERA_TAG).GetComponent<UnityEngine.Camera>();
            if (camera != null) {
                return camera.transform.position.z + PopupSystem.POPUP_CAMERA_DEPTH;
            }
            return 0f;
        }
    }
}
