/*
 * Plays a battle sequence between the player side and an enemy: both power values count up, fly
 * into a collision, a flash plays, a win or lose result shows, and then a click leaves the scene.
 * Initialize reads the battle setup from MapListManager and the database, builds the effects,
 * decides the outcome and starts the StartCutIn coroutine. Once any scene fade ends, that
 * coroutine hands control to a state machine. UpdateScene must be called every frame. It checks
 * the current state's exit condition, calls the matching End and Start methods (which only queue
 * next_state), commits that state with a reset timer, then runs the state's Update method. The
 * running counts, the rotation speed and the spawned effects are fields shared across states and
 * coroutines.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using UnityEngine.UI;
using UnityEngine;
using TMPro;

namespace ZettaiJoteiToshi
{
    /// <summary>
    /// Expects Initialize once before any UpdateScene call; until StartCutIn queues CutIn, the
    /// state is None and both switches in UpdateScene fall through.
    /// </summary>
    public class BattleController : UIBaseObjectController
    {
        // Stateによって管理する場合
        private enum State
        {
            /// <summary>
            /// None as state means nothing has started yet; as next_state it means no transition is
            /// pending, and the commit loop in UpdateScene only runs while next_state is not None.
            /// </summary>
            None = -1,
            Wait,
            /// <summary>
            /// States run in declaration order from CutIn to Result, since each Start method queues
            /// the following one; none is skipped or entered twice.
            /// </summary>
            CutIn,
            StrCountUpDelay,
            StrCountUp,
            StrMoveDelay,
            StrMove,
            Collide,
            FlashDelay,
            Flash,
            ResultDelay,
            Result,

        }
        /// <summary>
        /// Serialized, so it shows in the Inspector; in code only the commit loop in UpdateScene
        /// assigns it.
        /// </summary>
        [SerializeField] private State state = State.None;


        // 次の State
        private State next_state = State.None;
        // ステートの消費時間
        private float state_timer;

        #region シリアライズドフィールド
        // 通常の背景部分
        [SerializeField] private GameObject bgCanvas;

        // 演出の背景部分
        [SerializeField] private GameObject canvas;

        // 背景画像
        [SerializeField] private ImageController bgImage;

        // 数値部分の背景
        [SerializeField] private ImageController flameWindowImage;

        // 終了後ボタン遷移のためのパネル
        [SerializeField] private GameObject transparentPanel;

        // ウィン用の枠
        [Header("WinFlame---------------------------------------------------------------")]
        [SerializeField] private GameObject winFlameArea;
        /// <summary>
        /// Entries 0 and 1 are set up from the database in Initialize, so the list needs at least
        /// two items.
        /// </summary>
        [SerializeField] private List<ImageController> winFlameList;

        // ロース用の枠
        [Header("LoseFlame--------------------------------------------------------------")]
        [SerializeField] private GameObject loseFlameArea;
        /// <summary>
        /// Same two-item requirement as the win frame list.
        /// </summary>
        [SerializeField] private List<ImageController> loseFlameList;

        // プレイヤー側の名前
        [Header("PlayerUnit-------------------------------------------------------------")]
        [SerializeField] private ImageController playerNameGrowImage;
        [SerializeField] private TextMeshProUGUI playerName;

        // エネミー側の名前
        [Header("EnemyUnit--------------------------------------------------------------")]
        [SerializeField] private ImageController enemyNameGrowImage;
        [SerializeField] private TextMeshProUGUI enemyName;

        // プレイヤー側の数値
        [Header("PlayerPower------------------------------------------------------------")]
        [SerializeField] private GameObject playerPowerArea;
        [SerializeField] private ImageController playerPowerGrowImage;
        /// <summary>
        /// Disabled in Initialize and enabled only from StartCollide to StartFlash, and only when
        /// some bonus is positive.
        /// </summary>
        [SerializeField] private Animator playerShakeAnim;
        /// <summary>
        /// Shows the running player count as a whole number; StartResult overwrites it with the
        /// final total.
        /// </summary>
        [SerializeField] private TextMeshProUGUI playerPower;

        // エネミー側の数値
        [Header("EnemyPower-------------------------------------------------------------")]
        [SerializeField] private GameObject enemyPowerArea;
        [SerializeField] private ImageController enemyPowerGrowImage;
        [SerializeField] private Animator enemyShakeAnim;
        [SerializeField] private TextMeshProUGUI enemyPower;


        [Header("Setup-------------------------------------------------------------")]
        // エフェクト等の描画エリア
        [SerializeField] private GameObject battleAnimArea;

        // 各種エフェクト
        [SerializeField] private GameObject playerCutInPrefab;
        [SerializeField] private GameObject enemyCutInPrefab;
        [SerializeField] private GameObject scrollPrefab;
        [SerializeField] private GameObject rotatePrefab;
        [SerializeField] private GameObject lineEffectPrefab;
        [SerializeField] private GameObject collideEffectPrefab;
        [SerializeField] private GameObject flashPrefab;
        [SerializeField] private GameObject ringPrefab;
        [SerializeField] private GameObject resultWinPrefab;
        [SerializeField] private GameObject resultLosePrefab;
        /// <summary>
        /// Hidden in Initialize and shown again in EndCutIn.
        /// </summary>
        [SerializeField] private List<GameObject> unitNameObjects;
        /// <summary>
        /// Hidden in Initialize and shown in StartStrCountUpDelay, with both counts already reset
        /// to 0.
        /// </summary>
        [SerializeField] private List<GameObject> strObjects;
        /// <summary>
        /// Each prefab is keyed in supportPrefabDic by its 1-based position, so the first entry
        /// answers helper key 1.
        /// </summary>
        [SerializeField] private List<GameObject> supportPrefabs;
        /// <summary>
        /// Spawned at the mirror of supportOffset, (400, 140, 0), and labelled with the enemy
        /// bonus.
        /// </summary>
        [SerializeField] private GameObject enemySupportPrefab;

        /// <summary>
        /// Seconds after the flash animation finishes before the result appears.
        /// </summary>
        [SerializeField] private float resultDelay = 0.5f;
        /// <summary>
        /// Seconds between both counts reaching their stop point and the flash being created.
        /// </summary>
        [SerializeField] private float flashDelay = 0.25f;
        #endregion
        #region プロパティ
        /// <summary>
        /// Used by UpdateScene to end Collide. Returns false only once both counts reach their
        /// pause value plus 90% of their bonus; e.g. pause 1000 and bonus 500 stop at 1450. With
        /// both bonuses 0, the stop point equals the pause value, so Collide ends on its first
        /// check.
        /// </summary>
        public bool IsCountUp
        {
            get
            {
                if (curPlayerStr >= playerPauseCount + (playerDifferenceStrength * countStopRate) &&
                curEnemyStr >= enemyPauseCount + (enemyDifferenceStrength * countStopRate))
                {
                    return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Set once in Initialize from GetBattleJudgeResult. It chooses the result voice and which
        /// label the click follows. The result graphics come from comparing strengths in
        /// SetResultEffect instead.
        /// </summary>
        private bool IsWin
        {
            get;
            set;
        }
        /// <summary>
        /// Set in Initialize whenever IsWin is not; in the shown code it is only written.
        /// </summary>
        private bool IsLose
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Targets of the first count-up: the player's combat power and the enemy's battle value,
        /// before any bonus.
        /// </summary>
        private float playerPauseCount;
        private float enemyPauseCount;
        /// <summary>
        /// Running displayed counts. They reset to 0 in StartStrCountUpDelay and climb during
        /// StrCountUp, Collide and FlashDelay.
        /// </summary>
        private float curPlayerStr;
        private float curEnemyStr;

        /// <summary>
        /// Filled in StartCutIn and StartFlash from spawned objects; UpdateScene polls the cut-in
        /// and flash animators' normalizedTime to end CutIn and Flash.
        /// </summary>
        private Animator playerAnim;
        private Animator enemyAnim;
        private Animator rotateAnim;
        private Animator resultWindowAnim;
        private Animator flashAnim;

        /// <summary>
        /// Prefix for every sprite and UI lookup made in this scene.
        /// </summary>
        private readonly string directory = "battle/";
        /// <summary>
        /// Built in Initialize from supportPrefabs, with keys starting at 1.
        /// </summary>
        private Dictionary<int, GameObject> supportPrefabDic;
        /// <summary>
        /// Particle systems found on the direct children of the spawned line and collide effects;
        /// children without a ParticleSystem are skipped.
        /// </summary>
        private List<ParticleSystem> lineParticles;
        private List<ParticleSystem> colEffectParticles;

        #region 生成オブジェクト
        private GameObject playerCutIn;
        private GameObject enemyCutIn;
        private GameObject scrollEffect;
        private GameObject rotateEffect;
        private GameObject collideEffect;
        private GameObject flashEffect;
        private GameObject ringEffect;
        /// <summary>
        /// Cut-in of the losing side, chosen in SetResultEffect and tinted with defeatColor in
        /// StartResult.
        /// </summary>
        private GameObject loseCut;
        /// <summary>
        /// Prefab and frame area picked by SetResultEffect; StartResult reads them right after
        /// calling it.
        /// </summary>
        private GameObject result;
        private GameObject resultFlame;
        #endregion

        /// <summary>
        /// Power-area RectTransforms: moved during StrMove, snapped to the collide points, and set
        /// back to the offsets at the result.
        /// </summary>
        private RectTransform playerStrRect;
        private RectTransform enemyStrRect;

        #region 演出用変数
        /// <summary>
        /// Sprite and voice names copied from the enemy record in Initialize; an empty voice name
        /// skips the enemy voice.
        /// </summary>
        private string playerCutInSpriteName = string.Empty;
        private string enemyCutInSpriteName = string.Empty;
        private string enemyVoiceSeName = string.Empty;

        // カウントアップ開始までの待機時間
        private float strCountUpDelay = 0.3f;
        // 演出調整値
        private float strCountUpSpeed = 10;
        // カットインさせる時間
        private float cutInTime = 50;
        // カウントアップが止まってから対象値までかける時間
        private float strPauseCountTime = 120f;
        // 演出時間
        private float strCountTime = 90;
        // staticな数字へかける時間
        private float pauseCountUpSpeed = 2.5f;
        // 中央まで行くのに必要な時間
        private float strMoveDelay = 0.3f;
        // 演出用の回転速度
        private float rotateSpeed = -2.5f;
        // 収束の開始を決めるレート
        [Range(0, 1)]
        private float ringStartRate = 0.55f;
        // カウントアップを止めるレート
        [Range(0, 1)]
        private float countStopRate = 0.90f;

        // 文字の加速度
        private float iniAccel = 4;
        /// <summary>
        /// Together with iniAccel, gives UpdateStrMove a per-frame step of 4t − 15t². The step is
        /// positive for the first 4/15 s (about 0.27 s), pulling the numbers away from each other,
        /// then turns negative and grows, driving them together.
        /// </summary>
        private float moveAccel = 30;
        // 半円の回転のために必要な定数
        private float addRotateSpeed = 2;
        /// <summary>
        /// Extra rotation term. It grows by addRotateSpeed (2) per second during StrMove, Collide
        /// and FlashDelay. Rotate squares it, and StartResult resets it to 0.
        /// </summary>
        private float curRotateSpeed;
        // 文字が集まってからサポート生成までにかかる時間
        private float supportDelay = 0.8f;
        // 戦闘に負けた方に行う処理色変色させる色
        // * 敗北とは言えないかもしれないが、惨敗と負けた方のUI操作を不能にする感じを表す文言は見つかっていない
        // * 引き分けの場合もあるので、仕方がない
        private Color defeatColor = new Color(0.35f, 0.35f, 0.35f, 255);

        #endregion


        // * RectTransformのインスペクター上では反映されていないが、transform.localPositionは機能している謎
        // * zettaiの方もhorizontalのanchorだが、このゲームの方がnormal向きになっている
        #region リザルト補正関係
        // プレイヤーが衝突する位置
        private Vector3 playerCollideOffset = new Vector3();
        // エネミーが衝突する位置
        private Vector3 enemyCollideOffset = new Vector3();
        // プレイヤーの文字の表示位置
        private Vector3 playerStrOffset = new Vector3();
        // エネミーの文字の表示位置
        private Vector3 enemyStrOffset = new Vector3();
        // サポートカットインする位置
        private Vector3 supportOffset = new Vector3(-400, -140, 0);

        /// <summary>
        /// Final totals, base value plus bonus. The player bonus is the sum of helper powers; the
        /// enemy bonus is a percentage of its base and can be negative.
        /// </summary>
        private int playerStrength;
        private int enemyStrength;
        /// <summary>
        /// Bonuses accumulate with += in SetUnitStrength, starting from the field's initial 0.
        /// </summary>
        private int playerDifferenceStrength;
        private int enemyDifferenceStrength;

        #endregion
        #region Public Method

        /// <summary>
        /// BattleControllerのInitializeメソッド
        /// </summary>
        public void Initialize()
        {
            // Both canvases are switched to world space and tied to the adventure system's main
            // camera.
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvas.GetComponent<Canvas>().worldCamera = GameManager.Instance.AdvSystemCore.mainCamera;

            bgCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            bgCanvas.GetComponent<Canvas>().worldCamera = GameManager.Instance.AdvSystemCore.mainCamera;

            // The panel stays hidden until EndResult activates it, so this listener can only fire
            // in the Result state.
            transparentPanel.GetComponent<ButtonController>().onClick.AddListener(() =>
            {
                if (IsWin)
                {
                    // 同じコンテナ内にデータを配置していない前提で動く処理
                    if (MapListManager.Instance.s_battleSet.winLabel == string.Empty)
                    {
                        // A win with no win label goes straight back to the map scene.
                        SceneManager.Instance.SetScene(new MapSceneController(), SceneManager.FadeType.Black);
                    }
                    else
                    {
                        string splitWord = "/";

                        // Every ':' is stripped from the label, which is then looked up in the
                        // global label table; a missing key throws. The scenario file name is the
                        // text after the last '/' of the found path, e.g. a path a/b/c gives c.
                        string label = MapListManager.Instance.s_battleSet.winLabel.Replace(":", string.Empty);

                        string fullpath = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label];

                        string[] labels = fullpath.Split(splitWord[0]);

                        string fileName = labels[labels.Length - 1];

                        // The adventure scene is set before the scenario loads, and the status
                        // flags mark that it was entered from the game.
                        SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);

                        GameManager.Instance.AdvSystemCore.LoadScenarioFile(fileName, label);

                        StatusManager.isSceneFromGame = true;
                        StatusManager.isGameDisplay = false;
                    }
                }
                else
                {
                    // A loss only leaves the scene when a lose label exists; with an empty label
                    // the click does nothing.
                    if (MapListManager.Instance.s_battleSet.loseLabel != string.Empty)
                    {
                        // Same label-to-file resolution as the win branch.
                        string splitWord = "/";

                        string label = MapListManager.Instance.s_battleSet.loseLabel.Replace(":", string.Empty);

                        string fullpath = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label];

                        string[] labels = fullpath.Split(splitWord[0]);

                        string fileName = labels[labels.Length - 1];

                        SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);

                        GameManager.Instance.AdvSystemCore.LoadScenarioFile(fileName, label);

                        StatusManager.isSceneFromGame = true;
                        StatusManager.isGameDisplay = false;
                    }
                }
            });

            transparentPanel.SetActive(false);

            // bgImage is first set up from the database entry under its own name; its image is
            // then replaced by the enemy's stage background.
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(bgImage, directory, bgImage.name);
            // Enemy record looked up by the battle's enemy id; it supplies the cut-in sprites,
            // voice, background, names and BGM.
            Enemy enemy = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(MapListManager.Instance.s_battleSet.enemyId);

            playerCutInSpriteName = enemy.animfile;
            enemyCutInSpriteName = enemy.enemyanimfile;
            enemyVoiceSeName = enemy.charavoice;

            bgImage.SetupComponent(directory + enemy.stagebg);

            // 枠の初期化
            G_Uigis uidata = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(flameWindowImage.name);

            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(flameWindowImage, directory, flameWindowImage.name);

            // The frame is placed at the display coordinates stored under its own name.
            flameWindowImage.SetPosition(uidata.disp_x, uidata.disp_y);

            // リザルト枠の初期化
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(winFlameList[0], directory, winFlameList[0].name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(winFlameList[1], directory, winFlameList[1].name);

            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(loseFlameList[0], directory, loseFlameList[0].name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(loseFlameList[1], directory, loseFlameList[1].name);

            // Both result frames start hidden; StartResult shows only the one SetResultEffect
            // picks.
            winFlameArea.SetActive(false);
            loseFlameArea.SetActive(false);

            // 名前周りの設定
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(playerName, playerName.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(playerNameGrowImage, directory, playerNameGrowImage.name);

            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(enemyName, enemyName.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(enemyNameGrowImage, directory, enemyNameGrowImage.name);

            #region 文字表示時に使用する位置情報の設定

            // Start positions of the two power areas come from database display coordinates. Each
            // collide point is 250 units toward the other side: +250 in x for the player, −250 for
            // the enemy.
            G_Uigis playerOffset = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis("battle_area_playervalue");

            playerStrOffset.Set((float)playerOffset.disp_x, (float)playerOffset.disp_y, 0f);
            playerCollideOffset.Set(playerStrOffset.x + 250f, playerStrOffset.y, 0);

            G_Uigis enemyOffset = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis("battle_area_enemyvalue");

            enemyStrOffset.Set((float)enemyOffset.disp_x, (float)enemyOffset.disp_y, 0f);
            enemyCollideOffset.Set(enemyStrOffset.x - 250f, enemyStrOffset.y, 0);


            #endregion



            // 名前を設定する
            playerName.text = enemy.battlenamefile;
            enemyName.text = enemy.battleenemynamefile;

            // 数値周りの設定
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(playerPower, playerPower.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(playerPowerGrowImage, directory, playerPowerGrowImage.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(enemyPower, enemyPower.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(enemyPowerGrowImage, directory, enemyPowerGrowImage.name);
            // UiをInspectorで直接編集するとLocalPositionの値が0に創られてしまうため、苦肉の策で。
            playerStrRect = playerPowerArea.transform as RectTransform;
            enemyStrRect = enemyPowerArea.transform as RectTransform;
            playerStrRect.localPosition = playerStrOffset;
            enemyStrRect.localPosition = enemyStrOffset;

            // The shake animators stay off until StartCollide finds a positive bonus.
            playerShakeAnim.enabled = false;
            enemyShakeAnim.enabled = false;

            #region アニメーターの設定

            // Receives the Start trigger in EndCutIn, which opens the number frame.
            resultWindowAnim = flameWindowImage.GetComponent<Animator>();
            #endregion

            // 表示をしないオブジェクトの取得
            foreach (GameObject unitNameObject in unitNameObjects)
            {
                unitNameObject.SetActive(false);
            }

            foreach (GameObject strObject in strObjects)
            {
                strObject.SetActive(false);
            }

            // 衝突エフェクトの作成
            collideEffect = Instantiate(collideEffectPrefab, Vector3.zero, Quaternion.identity);
            collideEffect.transform.SetParent(battleAnimArea.transform);

            colEffectParticles = new List<ParticleSystem>();

            foreach (Transform children in collideEffect.transform)
            {
                ParticleSystem particle = children.GetComponent<ParticleSystem>();
                if (particle != null)
                {
                    colEffectParticles.Add(particle);
                }
            }

            // ラインエフェクトの作成
            GameObject lineEffect = Instantiate(lineEffectPrefab, Vector3.zero, Quaternion.identity);
            lineEffect.transform.SetParent(battleAnimArea.transform);
            lineParticles = new List<ParticleSystem>();

            foreach (Transform children in lineEffect.transform)
            {
                ParticleSystem particle = children.GetComponent<ParticleSystem>();
                if (particle != null)
                {
                    lineParticles.Add(particle);
                }
            }

            // Starts at 1 so the dictionary keys match the helper keys in
            // MapListManager.s_charaValue; the index only rises, so keys never repeat.
            int countIndex = 1;
            supportPrefabDic = new Dictionary<int, GameObject>();
            foreach (GameObject prefab in supportPrefabs)
            {
                supportPrefabDic.Add(countIndex, prefab);
                countIndex++;
            }

            // リザルト判定のため、先に戦闘判定を行う
            if (MapListManager.Instance.GetBattleJudgeResult())
            {
                // Exactly one of IsWin and IsLose is set per battle.
                IsWin = true;
            }
            else
            {
                IsLose = true;
            }

            // BGM再生;
            SingletonMonoBehaviour<AudioManager>.Instance.SetBgmData_ForGame(enemy.stagebgm, false);
            SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM_ForGame();

            // 戦闘内容とかから実力値かえる。
            // * 初期化で行わないと、すぐに文字が走った想定でセットされちゃう。
            SetUnitStrength();

            // The coroutine waits for any fade before spawning cut-ins.
            StartCoroutine(StartCutIn());
        }
        /// <summary>
        /// Call once per frame. While a fade runs it returns before the timer advances, so every
        /// delay counts only time after the fade.
        /// </summary>
        public void UpdateScene()
        {

            if (SceneManager.Instance.IsFading)
            {
                return;
            }

            state_timer += Time.deltaTime;

            // 状態に応じた設定
            if (next_state == State.None)
            {
                // Exit checks only run when no transition is pending. Each End/Start pair leaves
                // next_state set, and the loop below commits it in the same call.
                switch (state)
                {
                    case State.Wait:
                        break;
                    case State.CutIn:

                        // 両者のアニメーションを確認し、終わったら
                        if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 &&
                            enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                        {
                            EndCutIn();
                            StartStrCountUpDelay();
                        }
                        break;
                    case State.StrCountUpDelay:

                        // 文字が走りだす前に少し待機
                        if (state_timer > strCountUpDelay)
                        {
                            EndStrCountUpDelay();
                            StartStrCountUp();
                        }
                        break;
                    case State.StrCountUp:

                        // 文字が走り終わったかチェック
                        if (curPlayerStr == playerPauseCount && curEnemyStr == enemyPauseCount)
                        {
                            EndStrCountUp();
                            StartStrMoveDelay();
                        }
                        break;
                    case State.StrMoveDelay:

                        if (state_timer > strMoveDelay)
                        {
                            EndStrMoveDelay();
                            StartStrMove();
                        }
                        break;
                    case State.StrMove:

                        // 走り終わったら
                        if (playerStrRect.localPosition.x > playerCollideOffset.x && enemyStrRect.localPosition.x < enemyCollideOffset.x)
                        {
                            EndStrMove();
                            StartCollide();
                        }
                        break;
                    case State.Collide:

                        // カウントアップが終わったら
                        if (!IsCountUp)
                        {
                            EndCollide();
                            StartFlashDelay();
                        }
                        break;
                    case State.FlashDelay:

                        if (state_timer > flashDelay)
                        {
                            EndFlashDelay();
                            StartFlash();
                        }
                        break;
                    case State.Flash:

                        if (flashAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                        {
                            EndFlash();
                            StartResultDelay();
                        }
                        break;
                    case State.ResultDelay:

                        if (state_timer > resultDelay)
                        {
                            EndResultDelay();
                            StartResult();
                        }
                        break;
                    case State.Result:

                        // Runs on every frame spent in Result; activating the already active panel
                        // again changes nothing.
                        EndResult();
                        break;

                    default:
                        break;

                }
            }

            // Commits the pending state and restarts state_timer at 0, so the new state's Update
            // runs in this same call.
            while (next_state != State.None)
            {
                state = next_state;
                next_state = State.None;

                state_timer = 0f;
            }

            // 状態ごとの処理
            switch (state)
            {
                case State.Wait:
                    break;
                case State.CutIn:
                    UpdateCutIn();
                    break;
                case State.StrCountUpDelay:
                    UpdateStrCountUpDelay();
                    break;
                case State.StrCountUp:
                    UpdateStrCountUp();
                    break;
                case State.StrMoveDelay:
                    UpdateStrMoveDelay();
                    break;
                case State.StrMove:
                    UpdateStrMove();
                    break;
                case State.Collide:
                    UpdateCollide();
                    break;
                case State.FlashDelay:
                    UpdateFlashDelay();
                    break;
                case State.Flash:
                    UpdateFlash();
                    break;
                case State.ResultDelay:
                    UpdateResultDelay();
                    break;
                case State.Result:
                    UpdateResult();
                    break;
            }
        }


        #endregion

        #region Private Method

        /// <summary>
        /// カットインのオブジェクトを生成
        /// </summary>
        /// <returns></returns>
        private IEnumerator StartCutIn()
        {
            // Nothing spawns until the scene fade ends, and the state stays None until the end of
            // this coroutine.
            yield return new WaitUntil(() => !SceneManager.Instance.IsFading);

            foreach (ParticleSystem particle in lineParticles)
            {
                particle.Play();
            }

            playerCutIn = Instantiate(playerCutInPrefab, Vector3.zero, Quaternion.identity);
            playerCutIn.transform.SetParent(battleAnimArea.transform);
            // Sprites load from battle/ plus the enemy record's names, and wrap mode is set to
            // Clamp on each sprite's texture.
            playerCutIn.GetComponent<SpriteRenderer>().sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(directory + playerCutInSpriteName);
            playerCutIn.GetComponent<SpriteRenderer>().sprite.texture.wrapMode = TextureWrapMode.Clamp;
            enemyCutIn = Instantiate(enemyCutInPrefab, Vector3.zero, Quaternion.identity);
            enemyCutIn.transform.SetParent(battleAnimArea.transform);
            enemyCutIn.GetComponent<SpriteRenderer>().sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(directory + enemyCutInSpriteName);
            enemyCutIn.GetComponent<SpriteRenderer>().sprite.texture.wrapMode = TextureWrapMode.Clamp;

            scrollEffect = Instantiate(scrollPrefab, Vector3.zero, Quaternion.identity);
            scrollEffect.transform.SetParent(battleAnimArea.transform);
            rotateEffect = Instantiate(rotatePrefab, Vector3.zero, Quaternion.identity);
            rotateEffect.transform.SetParent(battleAnimArea.transform);


            #region Ver1.04 サウンド本実装
            // Enemy voice plays on SE channel 1. The other channels used here are 2 and 4 for
            // count-up loops, 3 for the battle start, 5 for the result, and 6 upward for helpers.
            if (enemyVoiceSeName != string.Empty)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame(enemyVoiceSeName, 1);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(1, true);
            }
            #endregion


            playerAnim = playerCutIn.GetComponent<Animator>();
            enemyAnim = enemyCutIn.GetComponent<Animator>();
            rotateAnim = rotateEffect.GetComponent<Animator>();

            // Starts the rotate effect's animator; the Rotate coroutine then spins the object
            // every frame for the rest of the scene.
            rotateAnim.SetTrigger("Start");

            StartCoroutine(Rotate(rotateEffect));

            // Queues the first real state; UpdateScene commits it on its next call.
            next_state = State.CutIn;

            yield return null;
        }
        /// <summary>
        /// CutInステート（操作不能中）
        /// </summary>
        private void UpdateCutIn()
        {

        }
        /// <summary>
        /// カットインを終了し処理を開始する。
        /// </summary>
        private void EndCutIn()
        {
            // 単位の表示
            foreach (GameObject unitNameObject in unitNameObjects)
            {
                unitNameObject.SetActive(true);
            }

            // 数値の背景を表示
            flameWindowImage.SetActive(true);

            // リザルトを表示するパネルを開く
            resultWindowAnim.SetTrigger("Start");
        }

        /// <summary>
        /// 数字を動かしはじめる前の処理
        /// * 文字は数値が入っているが、transition移動などにより透過状態でまだ見えていない状態
        /// </summary>
        private void StartStrCountUpDelay()
        {
            // 変数の初期化
            curPlayerStr = 0;
            curEnemyStr = 0;

            // 初期値の設定
            playerPower.text = curPlayerStr.ToString();
            enemyPower.text = curEnemyStr.ToString();

            // 表示をする
            foreach (GameObject strObject in strObjects)
            {
                strObject.SetActive(true);
            }

            // The numbers appear at 0, and StrCountUpDelay waits strCountUpDelay (0.3 s) before
            // counting starts.
            next_state = State.StrCountUpDelay;
        }

        private void UpdateStrCountUpDelay()
        {


        }

        private void EndStrCountUpDelay()
        {


        }

        /// <summary>
        /// 数値がカウントアップし始めた際の処理
        /// </summary>
        private void StartStrCountUp()
        {
            // The count-up loop plays on channel 2 and is stopped in EndStrCountUp.
            next_state = State.StrCountUp;

            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("se_battle_countup", 2);
            SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopSE(2, true);
        }

        private void UpdateStrCountUp()
        {
            // Each count climbs by its pause value / 120 per 60 fps frame, scaled by deltaTime, so
            // both reach their targets after 2 seconds whatever their size; e.g. 1200 climbs 10
            // per frame.
            curPlayerStr += playerPauseCount / strPauseCountTime * (60 * Time.deltaTime);

            curEnemyStr += enemyPauseCount / strPauseCountTime * (60 * Time.deltaTime);

            // Clamping makes the last value exactly the pause value, which the equality check in
            // UpdateScene depends on.
            curPlayerStr = Mathf.Clamp(curPlayerStr, 0, playerPauseCount);
            curEnemyStr = Mathf.Clamp(curEnemyStr, 0, enemyPauseCount);

            playerPower.text = ((int)curPlayerStr).ToString();
            enemyPower.text = ((int)curEnemyStr).ToString();
        }
        private void EndStrCountUp()
        {
            SingletonMonoBehaviour<AudioManager>.Instance.StopSE(2, 0, true);
        }

        private void StartStrMoveDelay()
        {
            next_state = State.StrMoveDelay;
        }
        private void UpdateStrMoveDelay()
        {


        }
        private void EndStrMoveDelay()
        {

        }
        private void StartStrMove()
        {
            next_state = State.StrMove;
        }

        private void UpdateStrMove()
        {
            // Per-frame step at t = state_timer. For example, t = 0.1 gives 0.25 and t = 0.5 gives
            // −1.75. It is multiplied by 60·deltaTime so each frame moves what a 60 fps frame
            // would.
            float velocity = iniAccel * state_timer - moveAccel * state_timer * state_timer / 2;

            Vector3 offsetPos = new Vector3(velocity, 0f, 0f);
            Vector3 enemyOffsetPos = new Vector3(velocity, 0f, 0f);
            // The player subtracts and the enemy adds the same step, so they move as mirror
            // images: apart while the step is positive, together once it turns negative.
            playerStrRect.localPosition -= offsetPos * 60 * Time.deltaTime;
            enemyStrRect.localPosition += enemyOffsetPos * 60 * Time.deltaTime;

            // Speeds up the Rotate coroutine while the numbers fly.
            curRotateSpeed += addRotateSpeed * Time.deltaTime;
        }

        private void EndStrMove()
        {
            // Snaps both numbers to the exact collide points, because the final frame of motion
            // carries them past.
            playerStrRect.localPosition = playerCollideOffset;
            enemyStrRect.localPosition = enemyCollideOffset;

        }

        private void StartCollide()
        {
            // The ring is timed so its particle lifetime ends when the counts stop:
            // strCountTime/60 × 0.9 seconds minus the prefab's start lifetime. E.g. 90 frames and
            // a 1 s lifetime spawn it after 0.35 s. If the result is not positive, no ring
            // appears.
            ParticleSystem ringParticle = ringPrefab.GetComponent<ParticleSystem>();
            float particleLifetime = ringParticle.main.startLifetimeMultiplier;

            float time = strCountTime / 60 * countStopRate - particleLifetime;

            if (time > 0)
            {
                StartCoroutine(DelayInstantiate(time, ringPrefab, Vector3.zero));
            }

            // Battle start SE plays on channel 3.
            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("se_battle_start", 3);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(3, true);

            // 差分がある場合は揺らす演出を付与
            if (playerDifferenceStrength > 0 || enemyDifferenceStrength > 0)
            {
                playerShakeAnim.enabled = true;
                enemyShakeAnim.enabled = true;

                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("se_battle_countup", 4);
                SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopSE(4, true);
            }

            #region　レート判定

            // Helper cut-ins run only when the player has helpers, and the enemy cut-in only for a
            // positive enemy bonus.
            if (MapListManager.Instance.s_charaValue.Count > 0)
            {
            	StartCoroutine(SupportCutInChara());
            }

            if (enemyDifferenceStrength > 0)
            {
                StartCoroutine(SupportCutInEnemy());
            }

            #endregion

            foreach (ParticleSystem particle in colEffectParticles)
            {
                particle.Play();
            }

            next_state = State.Collide;
        }
        private void UpdateCollide()
        {
			// Each count adds its bonus / strCountTime per 60 fps frame, so the full bonus would
			// take strCountTime/60 seconds; Collide ends at 90% of it. E.g. bonus 450 with
			// strCountTime 90 adds 5 per frame and stops near 405 after about 81 frames.
			if (playerDifferenceStrength > 0 || enemyDifferenceStrength > 0)
			{
				curPlayerStr += playerDifferenceStrength / strCountTime * (60 * Time.deltaTime);

				// A negative enemy bonus is skipped: the count holds at the base, which stays at or
				// above the 90% stop, and StartResult writes the lowered total.
				curEnemyStr += Mathf.Max(enemyDifferenceStrength, 0f) / strCountTime * (60 * Time.deltaTime);
	
				// The upper bounds are the final totals. The enemy bound is at least its pause
				// value, so a negative bonus never pulls the count down.
				curPlayerStr = Mathf.Clamp(curPlayerStr, 0, playerStrength);
				curEnemyStr = Mathf.Clamp(curEnemyStr, 0, Mathf.Max(enemyStrength, enemyPauseCount));
	
				playerPower.text = ((int)curPlayerStr).ToString();
				enemyPower.text = ((int)curEnemyStr).ToString();
			}

			// Rotation keeps speeding up even when no count is running.
			curRotateSpeed += addRotateSpeed * Time.deltaTime;
        }
        private void EndCollide()
        {
            foreach (ParticleSystem particle in colEffectParticles)
            {
                particle.Stop();
            }
        }
        private void StartFlashDelay()
        {
            next_state = State.FlashDelay;
        }

        private void UpdateFlashDelay()
        {
			if (playerDifferenceStrength > 0 || enemyDifferenceStrength > 0)
			{
				// This step has no deltaTime, so it applies per frame. At 60 fps the 0.25 s delay
				// gives about 15 steps of bonus / strCountTime; with strCountTime 90, that covers
				// the last 10% (9 steps) before the clamp holds the total.
				curPlayerStr += playerDifferenceStrength / strCountTime;

				curEnemyStr += Mathf.Max(enemyDifferenceStrength, 0f) / strCountTime;
	
				curPlayerStr = Mathf.Clamp(curPlayerStr, 0, playerStrength);
				curEnemyStr = Mathf.Clamp(curEnemyStr, 0, Mathf.Max(enemyStrength, enemyPauseCount));
	
				playerPower.text = ((int)curPlayerStr).ToString();
				enemyPower.text = ((int)curEnemyStr).ToString();
			}

			curRotateSpeed += addRotateSpeed * Time.deltaTime;
		}

        private void EndFlashDelay()
        {

        }

        private void StartFlash()
        {
            // Stops the channel 4 loop started in StartCollide.
            SingletonMonoBehaviour<AudioManager>.Instance.StopSE(4, 0, true);

            flashEffect = Instantiate(flashPrefab, Vector3.zero, Quaternion.identity);
            flashEffect.transform.SetParent(battleAnimArea.transform);

            flashAnim = flashEffect.GetComponent<Animator>();
			// Shaking ends as the flash begins.
			playerShakeAnim.enabled = false;
			enemyShakeAnim.enabled = false;
			// Flash ends when this animator's layer 0 normalizedTime reaches 1.
			flashAnim.SetTrigger("Start");

            next_state = State.Flash;
        }

        private void UpdateFlash()
        {

        }

        private void EndFlash()
        {
            // 先に光ってから消す
            foreach (ParticleSystem particle in lineParticles)
            {
                particle.Stop();
            }
		}

        private void StartResultDelay()
        {
            next_state = State.ResultDelay;

        }
        private void UpdateResultDelay()
        {

        }
        private void EndResultDelay()
        {
            // The scroll effect is hidden just before the result shows.
            scrollEffect.SetActive(false);
        }
        private void StartResult()
        {
            // Must run first: it fills result, resultFlame and loseCut, which the following lines
            // use.
            SetResultEffect();

            // 文字を中央に戻す
            playerStrRect.localPosition = playerStrOffset;
            enemyStrRect.localPosition = enemyStrOffset;

            // The final totals replace the counts, which may have stopped short of them or held at
            // the base for a negative enemy bonus.
            playerPower.text = playerStrength.ToString();
            enemyPower.text = enemyStrength.ToString();

            GameObject resultObj = Instantiate(result, Vector3.zero, Quaternion.identity);
            resultObj.transform.SetParent(battleAnimArea.transform);
			resultFlame.SetActive(true);

			// The result voice follows IsWin and plays on channel 5.
			string resultVoice = IsWin == true ? "se_battle_win" : "se_battle_lose";

			SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame(resultVoice, 5);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(5, true);

			// The losing cut-in is tinted with defeatColor, a 0.35 gray.
			if (loseCut != null)
            {
                loseCut.GetComponent<SpriteRenderer>().color = defeatColor;
            }

            // Rotation falls back to the base speed rotateSpeed.
            curRotateSpeed = 0;

            // エフェクトを戻す
            flashAnim.SetTrigger("End");

            next_state = State.Result;
        }

        private void UpdateResult()
        {

        }

        private void EndResult()
        {
            // Shows the click panel whose listener was wired in Initialize.
            transparentPanel.SetActive(true);
        }

        #region コルーチン置き場
        /// <summary>
        /// 任意のprefabを条件を満たした後に生成させる機能
        /// </summary>
        private IEnumerator DelayInstantiate(GameObject prefab, Vector3 offset)
        {
            // Waits until both counts pass their pause value plus ringStartRate (55%) of their
            // bonus, then spawns like the timed overload and stores the instance in ringEffect.
            yield return new WaitUntil(() => curPlayerStr > playerPauseCount + playerDifferenceStrength * ringStartRate && curEnemyStr > enemyPauseCount + enemyDifferenceStrength * ringStartRate);

            ringEffect = Instantiate(prefab, Vector3.zero + offset, Quaternion.identity);
            ringEffect.transform.SetParent(battleAnimArea.transform);
        }
        /// <summary>
        /// 任意のprefabを任意の時間後に生成させる機能
        /// </summary>
        private IEnumerator DelayInstantiate(float time, GameObject prefab, Vector3 offset)
        {
            // Waits the given seconds of scaled time, then spawns prefab at offset under
            // battleAnimArea; the latest instance is kept in ringEffect.
            yield return new WaitForSeconds(time);

            ringEffect = Instantiate(prefab, Vector3.zero + offset, Quaternion.identity);
            ringEffect.transform.SetParent(battleAnimArea.transform);
        }
        /// <summary>
        /// 任意のprefabを任意の時間後に表示させる機能
        /// </summary>
        private IEnumerator DelaySetActive(float time, GameObject prefab)
        {
            // Activates the given object after the given number of seconds.
            yield return new WaitForSeconds(time);


            prefab.SetActive(true);

        }

        /// <summary>
        /// 半円の回転演出の処理
        /// 回転速度は加算しているので再生成すること
        /// </summary>
        private IEnumerator Rotate(GameObject obj)
        {
            // Resets the shared extra speed when the spin starts.
            curRotateSpeed = 0;
            while (true)
            {
                // The squared term is added for a non-negative base and subtracted for a negative
                // one, so it always speeds rotation in the base direction. E.g. base −2.5 with
                // curRotateSpeed 2 turns −6.5 degrees per 60 fps frame.
                if (rotateSpeed >= 0)
                {
                    obj.transform.rotation *= Quaternion.Euler(0, 0, (rotateSpeed + curRotateSpeed * curRotateSpeed) * 60 * Time.deltaTime);
                }
                else
                {
                    obj.transform.rotation *= Quaternion.Euler(0, 0, (rotateSpeed - curRotateSpeed * curRotateSpeed) * 60 * Time.deltaTime);
                }

                // Loops once per frame and has no exit condition.
                yield return null;
            }
        }
        /// <summary>
        /// サポートカットインを行う処理
        /// </summary>
        private IEnumerator SupportCutIn(int count, float delay)
        {
            // Spawns count pairs: supportPrefabs[i] at supportOffset and an enemy support at its
            // mirror, waiting delay seconds between pairs. count must not exceed
            // supportPrefabs.Count.
            for (int i = 0; i < count; i++)
            {
                GameObject obj = Instantiate(supportPrefabs[i], Vector3.zero, Quaternion.identity);
                obj.transform.SetParent(canvas.transform);

                RectTransform rect = obj.transform as RectTransform;
                rect.localPosition = supportOffset;
                rect.localScale = Vector3.one;

                GameObject enemyObj = Instantiate(enemySupportPrefab, Vector3.zero, Quaternion.identity);
                enemyObj.transform.SetParent(canvas.transform);

                RectTransform enemyRect = enemyObj.transform as RectTransform;
                enemyRect.localPosition = -supportOffset;
                enemyRect.localScale = Vector3.one;

                yield return new WaitForSeconds(delay);
            }
        }
        /// <summary>
        /// サポートカットインを行う処理
        /// </summary>
        private IEnumerator SupportCutInChara()
        {
            int channel = 0;
            // Helpers spawn in dictionary order. Each key must lie from 1 to the number of support
            // prefabs, or the supportPrefabDic lookup throws.
            foreach (KeyValuePair<int, MapList.S_CharaValue> data in MapListManager.Instance.s_charaValue)
            {
                GameObject obj = Instantiate(supportPrefabDic[data.Key], Vector3.zero, Quaternion.identity);
                obj.transform.SetParent(canvas.transform);

                RectTransform rect = obj.transform as RectTransform;
                rect.localPosition = supportOffset;
                rect.localScale = Vector3.one;

                // The prefab needs a direct child named Strength with a TextMeshProUGUI, which
                // shows the helper's power.
                TextMeshProUGUI text = rect.Find("Strength").GetComponent<TextMeshProUGUI>();

                DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(text, "battle_area_charapower");
                // 強さを入れる処理へ変更
                text.text = data.Value.powerValue.ToString();

                // Each helper SE plays after the supportDelay (0.8 s) wait, on its own channel: 6,
                // 7, 8 and so on.
                yield return new WaitForSeconds(supportDelay);

                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("se_battle_chara", 6 + channel);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(6 + channel, false);
                channel++;
            }
        }
        /// <summary>
        /// サポートカットインを行う処理
        /// </summary>
        private IEnumerator SupportCutInEnemy()
        {
            // Shows the enemy bonus at the mirror of supportOffset, using the same Strength child
            // as the helper prefabs.
            GameObject enemyObj = Instantiate(enemySupportPrefab, Vector3.zero, Quaternion.identity);
            enemyObj.transform.SetParent(canvas.transform);

            RectTransform enemyRect = enemyObj.transform as RectTransform;
            enemyRect.localPosition = -supportOffset;
            enemyRect.localScale = Vector3.one;

            TextMeshProUGUI text = enemyRect.Find("Strength").GetComponent<TextMeshProUGUI>();

            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(text, "battle_area_enemypower");
            // 強さを入れる処理へ変更
            text.text = enemyDifferenceStrength.ToString();

            yield return new WaitForSeconds(supportDelay);
        }

        #endregion

        /// <summary>
        /// 演出とリザルト用の数値を定める処理
        /// </summary>
        private void SetUnitStrength()
        {
            // 数値演出時間の算出
            // * ヘルパーが複数ある場合にカットイン時間分を増やす。

            int charaHelper = MapListManager.Instance.s_charaValue.Count;
            // A positive powerValue selects the 90-frame count time even when there are no
            // helpers.
            bool isMyStage = MapListManager.Instance.s_broadTurn.powerValue > 0;

            // With helpers, strCountTime is 90 plus 50 per extra helper (3 helpers give 190). With
            // none but a positive powerValue, it is 90. Otherwise it is 0, and StartCollide's ring
            // time goes negative, so no ring appears.
            strCountTime = charaHelper > 0 ? GetStrCountTime(charaHelper) : isMyStage ? GetStrCountTime(1) : 0;

            // Pause counts are the base values before bonuses.
            playerPauseCount = MapListManager.Instance.s_combatPower.combatPowerValue;

            enemyPauseCount = MapListManager.Instance.s_battleSet.enemyValue;

            playerStrength = MapListManager.Instance.s_combatPower.combatPowerValue;

            // The player bonus is the sum of all helper powers, added onto the field's starting 0.
            foreach (KeyValuePair<int, MapList.S_CharaValue> data in MapListManager.Instance.s_charaValue)
            {
                playerDifferenceStrength += data.Value.powerValue;
            }

            playerStrength += playerDifferenceStrength;

            enemyStrength = MapListManager.Instance.s_battleSet.enemyValue;

            Enemy enemy = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(MapListManager.Instance.s_battleSet.enemyId);
            // Only enemies with battlevalue 1 get a bonus: enemyValue × powerValue / 100,
            // truncated. E.g. 2000 at 25 gives 500, for a total of 2500; a negative powerValue
            // lowers the total.
            if (enemy.battlevalue == 1)
            {
                float powerRate = MapListManager.Instance.s_broadTurn.powerValue / 100f;
                enemyDifferenceStrength = (int)(enemyStrength * powerRate);
            }

            enemyStrength += enemyDifferenceStrength;

            // pauseHighStr is the larger base value and curHighStr the larger total; each feeds
            // one of the speed helpers.
            int playerPauseStr = MapListManager.Instance.s_combatPower.combatPowerValue;
            int enemyPauseStr = MapListManager.Instance.s_battleSet.enemyValue;
            int pauseHighStr = playerPauseStr > enemyPauseStr ? playerPauseStr : enemyPauseStr;
            int curHighStr = playerStrength > enemyStrength ? playerStrength : enemyStrength;

            pauseCountUpSpeed = GetPauseCountUpSpeed(pauseHighStr);
            strCountUpSpeed = GetStrCountUpSpeed(curHighStr);
        }
        private float GetPauseCountUpSpeed(int strValue)
        {
            float defaultSpeed = 2.5f;

            // strValue / 2500 is integer division, so the result is 2.5 times the whole multiple
            // of 2500: 6000 gives 5.0, and any value below 2500 gives 0, which falls back to 2.5.
            defaultSpeed = strValue / 2500 * defaultSpeed;

            defaultSpeed = defaultSpeed <= 0 ? 2.5f : defaultSpeed;

            return defaultSpeed;
        }
        private float GetStrCountUpSpeed(int strValue)
        {
            float defaultSpeed = 10.0f;

            // Same pattern with 3000 and 10: 7000 gives 20, and values under 3000 fall back to 10.
            defaultSpeed = strValue / 3000 * 10f;

            defaultSpeed = defaultSpeed <= 0 ? 10.0f : defaultSpeed;
            return defaultSpeed;
        }
        private float GetStrCountTime(int helperCount)
        {
            // Adds cutInTime (50) for each helper beyond the first to the current strCountTime, so
            // it relies on strCountTime still holding its 90 default when called.
            return helperCount > 1 ? strCountTime + cutInTime * (helperCount - 1) : strCountTime;
        }

        private void SetResultEffect()
        {
            // A tie counts as a loss here: the player's cut-in is tinted, and the lose prefab and
            // frame are used.
            if (playerStrength > enemyStrength)
            {
                loseCut = enemyCutIn;
                result = resultWinPrefab;
                resultFlame = winFlameArea;
            }
            else
            {
                loseCut = playerCutIn;
                result = resultLosePrefab;
                resultFlame = loseFlameArea;
            }
        }

        #endregion
    }
}
