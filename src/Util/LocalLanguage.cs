using UnityEngine;
namespace Util
{
    /// <summary>
    /// 本地化语言
    /// 挂到根节点上
    /// </summary>
    public class LocalLanguage : MonoBehaviour
    {
        [SerializeField]
        GameObject EnglishGb;
        [SerializeField]
        GameObject ChineseGb;
        // Start is called before the first frame update
        void Start()
        {
			// IsChinese is read once per object, so exactly one of the two roots is active.
			ChineseGb.SetActive (CommonUtil.IsChinese());
			EnglishGb.SetActive(!CommonUtil.IsChinese());
        }
    }
}
