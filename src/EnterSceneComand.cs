/*
 * Registers the view components of the scene just entered, chosen by SceneArgs.SceneIndex.
 * UILoading is registered for every index. Each case then looks up named scene objects, or named
 * children of one root object, and registers their components, so those names must exist in the
 * loaded scene.
 */
using UnityEngine;

/// <summary>
/// 场景切入命令
/// </summary>
class EnterSceneComand : Controller
{
    /// <summary>
    /// 切换到场景的命令动作
    /// </summary>
    public override void Execute(object data)
    {
        SceneArgs args = data as SceneArgs;
        // UILoading is registered before the switch, so it is also available for index 4 and for
        // any other index.
        RegisterView(GameObject.Find("UILoading").GetComponent<UILoading>());

        switch (args.SceneIndex)
        {
            //启动初始场景  
            case 0:
                RegisterView(GameObject.Find("SDKInteractive").GetComponent<SDKInteractive>());
                break;
            //开始场景1         
            case 1:
                RegisterView(GameObject.Find("UIStart").GetComponent<UIStart>());// 开始视图

                // Sign, SettingsMenu, UIRedeemCode and UIAboutUs are found under UIStart with
                // transform.Find, which matches a direct child by name rather than searching the
                // whole hierarchy.
                RegisterView(GameObject.Find("UIStart").transform.Find("Sign").GetComponent<UISign>());// 签到视图
                RegisterView(GameObject.Find("UIStart").transform.Find("SettingsMenu").GetComponent<Pause>());// 设置视图
                RegisterView(GameObject.Find("UIStart").transform.Find("UIRedeemCode").GetComponent<UIRedeemCode>());// 优惠码视图
                RegisterView(GameObject.Find("UIStart").transform.Find("UIAboutUs").GetComponent<UIAboutUs>());// 关于我们视图
                break;
            //菜单场景2        
            case 2:
                RegisterView(GameObject.Find("MenuTools").GetComponent<MenuTools>()); // 菜单视图

                // Scene 2 registers a UISign view again, this time taken from a child named Sign
                // under MenuTools.
                RegisterView(GameObject.Find("MenuTools").transform.Find("Sign").GetComponent<UISign>()); //签到视图   
                RegisterView(GameObject.Find("MenuTools").transform.Find("MapSelect").GetComponent<MapSelect>()); //地图选择视图    
                RegisterView(GameObject.Find("MenuTools").transform.Find("LevelSelect").GetComponent<UILevelSelect>()); //层数选择视图   
                RegisterView(GameObject.Find("MenuTools").transform.Find("CarSelect").GetComponent<UICarSelect>()); // 车辆选择视图 
                RegisterView(GameObject.Find("MenuTools").transform.Find("Upgrade").GetComponent<Upgrade>()); //升级视图 
                RegisterView(GameObject.Find("MenuTools").transform.Find("ShopUI").GetComponent<UIShop>()); //商店视图 
                RegisterView(GameObject.Find("MenuTools").transform.Find("UIAchievement").GetComponent<UIAchievement>()); //成就视图 

                break;
            // 游戏场景3       
            case 3:

                // Scene 3 is the index that StartLevelCommand loads; the Canvas and Camera objects
                // supply the in-level views.
                RegisterView(GameObject.Find("Canvas").GetComponent<LevelCanvas>());//关卡视图
                RegisterView(GameObject.Find("Camera").GetComponent<SmoothFollow2D>());//相机跟随视图

                RegisterView(GameObject.Find("Canvas").transform.Find("Pause_Menu").GetComponent<Pause>());//关卡中暂停界面视图
                RegisterView(GameObject.Find("Canvas").transform.Find("Win_Menu").GetComponent<UIWin>());// 成功界面视图
                RegisterView(GameObject.Find("Canvas").transform.Find("Lost_Menu").GetComponent<UILost>());// 失败界面视图
                break;
            // Index 4 and any other index register nothing beyond UILoading.
            case 4:
                break;
            default:
                break;
        }

    }
}
