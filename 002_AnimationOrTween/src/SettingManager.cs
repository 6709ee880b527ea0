/*
 * Holds ClassSettingItem, a serializable wrapper around one UI GameObject that caches its
 * GameButtonManager and UISprite and then edits them. InitGetComponent has to run first, because
 * the other methods use the cached components directly. The two Inspector flags decide which of
 * the two components are looked up.
 */
using UnityEngine;

public class SettingManager : ClassSetting {
    [System.Serializable]
    public class ClassSettingItem
    {
        // Fields
        [SerializeField]
        private bool GetGbmFlg = true;
        [SerializeField]
        private bool GetUisFlg = true;
        public GameObject goObject;

        //表示するリソース　パス
        public string ItemZoomResPath;
        [HideInInspector]
        public GameButtonManager gbm;
        [HideInInspector]
        public UISprite uis;
        // Methods
        public void InitGetComponent()
        {
            if (null != goObject)
            {
                if (GetGbmFlg)
                    gbm = goObject.GetComponent("GameButtonManager") as GameButtonManager;
                if (GetUisFlg)
                    uis = goObject.GetComponent("UISprite") as UISprite;
            }
        }
        //ButtonにはAtlasの変更がないので、名前だけ変更する
        public void ChangeUisName(string Name)
        {
            // Needs uis cached, which means GetUisFlg was true and goObject was set when
            // InitGetComponent ran.
            uis.spriteName = Name;
        }
        //Toggle等、アトラスの変更が必要な場合はオーバーロードでオーダー
        public void ChangeUisName(UIAtlas Atlas, string Name)
        {
            uis.atlas = Atlas;
            uis.spriteName = Name;
        }
        public void ObjectActiv(bool flg = false)
        {
            goObject.SetActive(flg);
        }
        //GameButtonManagerに設定する変数群
        public void Changegbm(string functionName, string strArgument, int intArgument,bool arrFlg=false)
        {
            gbm.functionName = functionName;
            gbm.strArgument = strArgument;
            gbm.intArgument = intArgument;
        }
        //オブジェクトデリート
        //UIroot直下のオブジェクトの場合はちゃんとC#で生成したオブジェクトはC#直接削除した方がパフォーマンスがいい
        public void ObjectDelete()
        {
            // The cached component references are dropped along with the destroyed object.
            Destroy(goObject);            
            gbm = null;
            uis = null;
        }
    }
}
