/*
 * Pairs a popup type with either a Resources path for its prefab or a live pooled instance, plus a
 * minimum pooling amount.
 */
namespace Popup {
	[System.Serializable]
    public class PopupPrefab {
        public PopupBase m_popupBase;

        public PopupType m_popupType;

        public int m_minPoolingAmount = 1;

        /// <summary>
        /// Empty for pool entries, which hold an instance instead of a path.
        /// </summary>
        public string m_prefabUri;

        public PopupPrefab(PopupBase b, PopupType t, int minPoolingAmount, string prefabUri) {
            this.m_popupBase = b;
            this.m_popupType = t;
            this.m_minPoolingAmount = minPoolingAmount;
            this.m_prefabUri = prefabUri;
        }
    }
}
