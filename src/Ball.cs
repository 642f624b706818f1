/*
 * Drives the player ball during play. Each FixedUpdate it eases the camera after the ball, then
 * runs the fever countdown, then the combo decay, then movement. Movement consumes the shared
 * GameEngine lists: Obj_Data supplies the target position, Obj_Queue supplies the colour flags,
 * and Obs holds the goal objects. All three lose their head entry together when a goal is reached,
 * which also awards coins, score, time, combo and fever gauge. Trigger contacts compare the
 * touched obstacle's colour flags with Obj_Queue[0]. On a mismatch, layer 9 sends the ball back to
 * its launch point, and layer 11 kills it (ball 7 loses a life instead).
 */
using UnityEngine;

public class Ball : MonoBehaviour {

    // 공통
        UIManager uiManager;                                                         // UIManager 클래스 변수
        ColorManager colorManager;                                                   // ColorManager 클래스 변수
        GameEngine engine;                                                           // GameEngine 클래스 변수
        Camera cam;                                                                  // 메인 카메라
        Animator anim;                                                               // 애니메이터
        Transform BallImage;                                                         // 공
        
        /// <summary>
        /// Seconds the ball may sit idle with a combo before ComboTime wipes it; the countdown is
        /// refilled to this value on every goal.
        /// </summary>
        float ComboTimerLimit = 0.5f;                                                // 콤보 시간 초기화
        public static BallColor ballColor;                                           // 공 색상
        public static int ballType;                                                  // 공 종류
        /// <summary>
        /// Static, so it is shared by every Ball; Start clears it and Dead sets it.
        /// </summary>
        public static bool bDead;                                                    // 죽었는가?
        public static bool bShoot;                                                   // 발사 중인가?
        /// <summary>
        /// Set only by Return and cleared when the ball is back at PrevDir; while it is true, Move
        /// ignores the queue.
        /// </summary>
        public bool bReturn;                                                         // 돌아가는가?
        bool bMoveQueue;                                                             // 큐 이동

    // 콤보
        public int Combo;      // 콤보 횟수
        float ComboTimer;      // 콤보 타이머

    // 이동속도
        float Speed = 40;                                                            // 이동 속도
        float PrevSpeed;                                                             // 피버타임일 시 기존 속도 백업
    
    // 방향
        Vector3 Dir;                                                                 // 공의 방향
        /// <summary>
        /// Written when a shot starts (and by Dead if the ball is idle); it is the destination of
        /// the return trip.
        /// </summary>
        public Vector3 PrevDir;                                                      // 공이 원래 위치
        
    // 연출
        int feverGuage;                                                              // 피버타임 게이지
        /// <summary>
        /// Goals needed to start fever: 20 at Start, raised by 10 after each fever ends, never past
        /// 50.
        /// </summary>
        float feverMax;                                                              // 피버타임 최대 게이지
        float CameraFovOrigin;                                                       // 카메라 FOV 원본
        Vector3 CameraOrigin_Pos;                                                    // 카메라 기존 위치
        Vector3 CameraOrigin_Angle;                                                  // 카메라 기존 각도
        /// <summary>
        /// Goal streak counter capped at 25; it drives camera tilt, camera offset, FOV zoom and
        /// particle rate, and drops to 0 whenever the combo is lost.
        /// </summary>
        int CameraAngleStack;                                                        // 카메라 각도 증가치
        float CameraZoomLimit = 70f;                                                 // 카메라 줌인 한계
        float camSpeed;                                                              // 카메라 속도

    // 피버타임
        float feverTimer;                                                            // 피버타임 타이머
        float feverTime;                                                             // 피버타임 시간
    
    // 트리니티
        public int Life = 1;                                                         // 목숨
        public Transform[] TrinityBall;                                              // 볼
        public Transform TrinityRot;                                                 // 볼 회전체

    // 여신
        public int EndCombo;                                                         // 최종 콤보
        bool bDamaged;                                                               // 데미지를 입었는가?
        bool bDash;                                                                  // 대시 스킬 발동

    // 색상
        public enum BallColor { Cyan, Magenta, Yellow, Black }                       // 색상

    /// <summary>
    /// Finds the managers by object name, so objects named UIManager, GameEngine and ColorManager
    /// must exist in the scene. The selected ball changes the setup: ball 5 adds its ability to
    /// fever length, ball 6 adds it to speed, and ball 7 starts with 3 lives.
    /// </summary>
    void Start () {
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
        colorManager = GameObject.Find("ColorManager").GetComponent<ColorManager>();

        anim = GetComponent<Animator>();
        BallImage = transform.Find("Ball").transform;
        cam = Camera.main;

        bShoot = false;
        bDead = false;

        CameraFovOrigin = cam.fieldOfView;
        Combo = 0;
        CameraAngleStack = 0;

        feverGuage = 0;

        // 피버 타임 계산
        if(PlayerData.SelectedBall == 5)
            feverTime = GameEngine.FeverMaxTime + (PlayerData.ExtraFeverTime_Level * UpgradeInfo.Interval_ExtraFeverTime) + UpgradeInfo.Abillity[PlayerData.SelectedBall];
        else
            feverTime = GameEngine.FeverMaxTime + (PlayerData.ExtraFeverTime_Level * UpgradeInfo.Interval_ExtraFeverTime);

        // The countdown starts full; for example, with upgrade level 2 and an interval of 0.5,
        // fever lasts FeverMaxTime + 1 seconds.
        feverTimer = feverTime;
        
        engine.txt_Combo.gameObject.SetActive(true);
        engine.FeverTimer.gameObject.SetActive(true);

        // Both UI elements are switched on but kept invisible until the first goal raises their
        // alpha to 0.25 and 0.5.
        engine.txt_Combo.GetComponent<UILabel>().alpha = 0;
        engine.FeverTimer.GetComponent<UISprite>().alpha = 0;

        // 아레스 스킬 속도 계산
        if (PlayerData.SelectedBall == 6)
            Speed = 40 + UpgradeInfo.Abillity[PlayerData.SelectedBall];
        else
            Speed = 40;

        // 트리니티 볼 초기화
        if (PlayerData.SelectedBall == 7)
            Life = 3;

        feverMax = 20f;
    }
    
    /// <summary>
    /// Camera work runs before the game steps; FeverTimer and ComboTime run before Move, so a goal
    /// reached this frame refills the combo timer only after this frame's decay.
    /// </summary>
    void FixedUpdate () {
        if(gameObject.activeInHierarchy) {
            // The timer gauge starts on the first shot in Move and stops in Dead, so the camera
            // follows twice as fast once play is under way.
            if(engine.timerGuage.bStart)
                camSpeed = 6f;
            else
                camSpeed = 3f;

            // 카메라 회전
            cam.transform.rotation = Quaternion.Lerp(Quaternion.Euler(cam.transform.eulerAngles), Quaternion.Euler(-40f - (CameraAngleStack * 0.3f), cam.transform.eulerAngles.y, transform.position.x * 1.5f), 3f * Time.deltaTime);
            // 카메라 이동
            cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(transform.position.x, transform.position.y - 6.5f + (CameraAngleStack * 0.15f), -13f + (CameraAngleStack * 0.2f)), camSpeed * Time.deltaTime);
            // 카메라 파티클
            engine.CameraParticle.GetComponent<ParticleSystem>().emissionRate = (CameraAngleStack * 2);

            FeverTimer();
            ComboTime();
            Move();

            // 트리니티 볼 회전
            if (PlayerData.SelectedBall == 7)
            {
                // One full turn of the trinity balls per second of game time.
                float rotation = (Time.time * 360);
                TrinityRot.eulerAngles = new Vector3(0, 0, rotation);
            }
        }
    }

    // 피버타임 타이머
    void FeverTimer() {
        // Only counts down during fever; it restores speed, text and gauge when the time runs out.
        if(engine.bFever) {
            feverTimer -= Time.deltaTime;
            // Drains the bar as a fraction, e.g. 3 s left of 6 s gives 0.5.
            engine.FeverTimer.fillAmount = feverTimer / feverTime;
            if(feverTimer <= 0) {
                if (PlayerData.SoundOnOff)
                    Global.soundAudio_Fever.enabled = false;
                // Undoes the multiplier from FeverMode using the speed saved there.
                Speed = PrevSpeed;
                engine.txt_Combo.color = new Color(1, 1, 1, 0.25f);
                engine.txt_Combo.text = Global.Strings[1][31] + Combo;
                engine.FeverColor.SetActive(false);
                engine.bFever = false;
                // Refilled here so the next fever runs for the full feverTime again.
                feverTimer = feverTime;

                // 피버타임 최대 게이지 증가 (최대 50)
                if (feverMax < 50f)
                    feverMax += 10f;

                // The gauge restarts from zero, but Combo is kept.
                feverGuage = 0;
                engine.txt_Combo.GetComponent<TweenScale>().enabled = false;

                engine.bProtectFromFever = true;

                // Walks from the end down to index 1, dropping every queued entry except the one
                // the ball may be flying to. For example, a count of 4 removes indices 3, 2 and 1,
                // and QueueStack falls by 3.
                for(int i = GameEngine.Obj_Queue.Count - 1; i >= 1; i--) {
                    GameEngine.Obj_Queue.RemoveAt(i);
                    GameEngine.QueueStack--;
                }
            }
        }
    }

    // 피버타임 시작
    void FeverMode() {
        // Starts fever: plays the sounds, raises speed, shows the fever text, and hides Obstacle_1
        // and the fog on the current goals.
        Global.soundAudio.PlayOneShot(Global.FeverStartSound);
        Global.soundAudio.PlayOneShot(Global.FeverSound_2);
        if (PlayerData.SoundOnOff)
            Global.soundAudio_Fever.enabled = true;

        engine.bFever = true;

        if (PlayerData.ResolutionMode == 1 || !PlayerData.VisualEffect)
            cam.backgroundColor = new Color(0, 0, 0);

        // Saved before the multiply so FeverTimer can restore it. A base of 40 becomes 80, or 100
        // for ball 6.
        PrevSpeed = Speed;
        // 아레스 스킬 중첩 계산
        if (PlayerData.SelectedBall == 6)
            Speed *= 2.5f;
        else
            Speed *= 2;

        if (PlayerData.VisualEffect)
            engine.FeverColor.SetActive(true);
        else
            engine.FeverColor.SetActive(false);

        engine.txt_Combo.text = Global.Strings[1][40];
        engine.txt_Combo.color = new Color(1, 1, 1, 0.7f);
        engine.txt_Combo.GetComponent<TweenScale>().ResetToBeginning();
        engine.txt_Combo.GetComponent<TweenScale>().enabled = true;

        // Only goals already in Obs are changed here.
        for(int i = 0; i < GameEngine.Obs.Count; i++)
            GameEngine.Obs[i].GetComponent<Goal>().Obstacle_1.SetActive(false);

        engine.Fog.gameObject.SetActive(false);
    }

    // 콤보 타임
    void ComboTime() {
        // Decay pauses while the ball is flying or returning, during fever, and once bDash is set.
        if(!bShoot && !bReturn && !engine.bFever && !bDash) {
            if(Combo > 0) {
                ComboTimer -= Time.deltaTime;
                if(ComboTimer <= 0) {
                    Combo = 0;
                    feverGuage = 0;
                    CameraAngleStack = 0;
                    engine.txt_Combo.GetComponent<UILabel>().alpha = 0;
                    // Refill so a new combo gets the full window.
                    ComboTimer = ComboTimerLimit;
                }
            }
        }
    }

    // 이동
    void Move() {

        // 목적지가 있다.
        if(((GameEngine.Obj_Queue.Count > 0) && !bReturn)) {

            // 처음으로 시작할 때만 실행
            if(!bShoot) {
                // First frame of a shot. If the fog is hidden and fever is off, the fog is shown
                // fully transparent before it is recoloured below.
                if(!engine.Fog.gameObject.activeInHierarchy && !engine.bFever) {
                    engine.Fog.color = new Color(0, 0, 0, 0);
                    engine.Fog.gameObject.SetActive(true);
                }

                // 시작 위치 기록
                PrevDir = transform.position;

                // From the next frame on, Move takes the travel branch instead of this setup.
                bShoot = true;

                // 방향 계산
                Dir = GameEngine.Obj_Data[0].Pos;
                // Target comes from Obj_Data[0] while colours come from Obj_Queue[0]; the two
                // heads stay paired because a goal removes both together.
                engine.timerGuage.bStart = true;

                float DirRot;

                // 공의 회전
                Vector3 outV;
                outV = (Dir - PrevDir).normalized;
                // Angle of the travel direction in degrees. Subtracting 90 turns the sprite's up
                // axis toward the target: a target due right gives 0, so the rotation is -90.
                DirRot = Mathf.Atan2(outV.y, outV.x) * Mathf.Rad2Deg;

                transform.eulerAngles = new Vector3(0, 0, DirRot - 90);

                anim.SetTrigger("Shoot");
                
                // 튜토리얼 텍스트
                if (engine.Tuto_Panel.activeInHierarchy)
                    engine.Tuto_Panel.SetActive(false);
                if (engine.Jump_Panel.activeInHierarchy)
                    engine.Jump_Panel.SetActive(false);

                // 배경색 반영
                if (GameEngine.Obj_Queue[0].bCyan) {
                    // The background follows the head colour only in resolution mode 1; the fog
                    // colour is always set per colour.
                    if (PlayerData.ResolutionMode == 1)
                        cam.backgroundColor = ColorManager.Cyan;
                    engine.Fog.color = new Color(0, 1f, 0.3921569f, 1);
                }
                else if (GameEngine.Obj_Queue[0].bMagenta) {
                    if (PlayerData.ResolutionMode == 1)
                        cam.backgroundColor = ColorManager.Magenta;
                    engine.Fog.color = new Color(0, 1f, 0.5882353f, 0.7843137f);
                }
                else if (GameEngine.Obj_Queue[0].bYellow) {
                    if (PlayerData.ResolutionMode == 1)
                        cam.backgroundColor = ColorManager.Yellow;
                    engine.Fog.color = new Color(0, 1f, 1f, 1);
                }
                else if (GameEngine.Obj_Queue[0].bBlack) {
                    if (PlayerData.ResolutionMode == 1)
                        cam.backgroundColor = ColorManager.Black;
                    engine.Fog.color = new Color(1f, 0, 0.3921569f, 0.5019608f);
                }
                
                // 피버 타임이 아닐 때 배경 관련 효과 실행
                if(!engine.bFever)
                    engine.ColorSpreadPool();
            }
            else {
                // 방향이 있으면 이동 시작
                transform.position = Vector3.MoveTowards(transform.position, Dir, Time.deltaTime * Speed);
                
                // 목표 방향에 도달하면
                if (transform.position == Dir) {
                    // MoveTowards never overshoots, and Vector3 equality allows a tiny tolerance,
                    // so arrival fires on the frame the step covers the rest of the distance.
                    engine.ComboParent.ResetToBeginning();
                    engine.ComboParent.enabled = true;

                    int num = Combo;
                    if(num >= 19)
                        num = 19;

                    Global.soundAudio_Goal.PlayOneShot(Global.GoalSoundTest, 0.5f);

                    // 원형 이펙트 실행
                    CircleEffectPool();
                    
                    // 튀는 이펙트 실행
                    anim.SetTrigger("Goal");

                    // 목적지 데이터 제거
                    GameEngine.Obj_Data.RemoveAt(0);

                    // 큐 정보 감소
                    GameEngine.Obj_Queue.RemoveAt(0);
                    // QueueStack is kept equal to the number of removals from Obj_Queue.
                    GameEngine.QueueStack--;
                    
                    // 튜토리얼 진행
                    engine.nTutorialPhase++;

                    // 발사 종료
                    bShoot = false;

                    ///////////////////////////////////////// 골인

                    // 코인 획득
                    if (GameEngine.Obs[0].GetComponent<Goal>().bCoin) {
                        // Obs[0] is still the reached goal here. The coin check, CircleEffectPool
                        // and CoinParticlePool all read it, so they must run before
                        // Obs.RemoveAt(0).
                        Global.soundAudio.PlayOneShot(Global.GetCoin);
                        // 코인 개수 증가
                        GameEngine.Coin++;

                        engine.txt_PlayCoin.text = GameEngine.Coin.ToString();
                        if (PlayerData.VisualEffect)
                            CoinParticlePool();
                    }

                    // 도달한 목적지 제거
                    GameEngine.Obs[0].SetActive(false);
                    // After this, Obs[0] is the next goal; ObstaclePool refills when fewer than 5
                    // remain.
                    GameEngine.Obs.RemoveAt(0);

                    // 목적지가 5개보다 적으면 장애물 배치
                    if (GameEngine.Obs.Count < 5)
                        engine.ObstaclePool();

                    // 카메라 각도 증가
                    if (CameraAngleStack < 25)
                        CameraAngleStack++;

                    // No combo or gauge gain during fever, or on the first goal after a trinity
                    // hit. bDamaged is cleared at the end of this block, so only that one goal is
                    // skipped.
                    if(!engine.bFever && !bDamaged) {
                        // 피버타임 게이지 증가
                        feverGuage++;
                        // 콤보 증가
                        Combo++;

                        // 최종 콤보 기록
                        EndCombo = Combo;
                        engine.txt_Combo.text = Global.Strings[1][31] + Combo;
                        engine.txt_Combo.GetComponent<UILabel>().alpha = 0.25f;
                        engine.FeverTimer.GetComponent<UISprite>().alpha = 0.5f;
                        // For example, 10 goals toward a feverMax of 20 fills the bar to 0.5.
                        engine.FeverTimer.fillAmount = feverGuage / feverMax;
                    }

                    // Fever starts on the goal that brings the gauge up to feverMax.
                    if (feverGuage >= feverMax && !engine.bFever)
                        FeverMode();

                    // 시간 추가
                    if(PlayerData.SelectedBall == 4) {
                        // Time bonus: base 2 s in Color_4 mode and 1 s otherwise, plus the upgrade
                        // level times the interval; ball 4 also adds its ability. For example,
                        // level 3 with an interval of 0.1 in a normal mode gives 1.3 s.
                        if (GameEngine.mode == GameEngine.GameMode.Color_4)
                            GameEngine.timer += 2f + (PlayerData.ExtraGetTime_Level * UpgradeInfo.Interval_ExtraGetTime) + UpgradeInfo.Abillity[PlayerData.SelectedBall];
                        else
                            GameEngine.timer += 1f + (PlayerData.ExtraGetTime_Level * UpgradeInfo.Interval_ExtraGetTime) + UpgradeInfo.Abillity[PlayerData.SelectedBall];
                    } else {
                        if (GameEngine.mode == GameEngine.GameMode.Color_4)
                            GameEngine.timer += 2f + (PlayerData.ExtraGetTime_Level * UpgradeInfo.Interval_ExtraGetTime);
                        else
                            GameEngine.timer += 1f + (PlayerData.ExtraGetTime_Level * UpgradeInfo.Interval_ExtraGetTime);
                    }

                    // 타이머 게이지 반짝임
                    engine.timerGuage.ColorWhite.alpha = 0;
                    // Restarts the white flash on the timer gauge from its first frame.
                    engine.timerGuage.ColorWhite.GetComponent<TweenAlpha>().ResetToBeginning();
                    engine.timerGuage.ColorWhite.GetComponent<TweenAlpha>().enabled = true;


                    // 콤보 타이머 초기화
                    ComboTimer = ComboTimerLimit;

                    // 여신 : 피버타임 중 점수 2배
                    if (PlayerData.SelectedBall == 8) {
                        // Ball 8 earns 2 points per goal during fever; every other case earns 1.
                        if (engine.bFever)
                            GameEngine.Score += 2;
                        else
                            GameEngine.Score += 1;
                    }
                    else
                        GameEngine.Score += 1;

                    // 점수 표시
                    engine.txt_Score.text = GameEngine.Score.ToString();

                    // 트리니티 : 경직상태 해제
                    bDamaged = false;
                }
            }
        }

        // 도착하지 않았을 경우 시작점으로 돌아가기
        else if(bReturn) {
            // Flies back to the launch point at current speed; the queue was cleared by Return, so
            // no new shot starts until this ends.
            transform.position = Vector3.MoveTowards(transform.position, PrevDir, Time.deltaTime * Speed);
            if(transform.position == PrevDir) {
                bReturn = false;
                anim.SetTrigger("Goal");
            }
        }
        // Zooms out 0.6 degrees per stack step at up to 20 degrees per second (e.g. stack 10 gives
        // origin + 6), and eases back to the original FOV once the stack is 0.
        if (CameraAngleStack > 0)
            cam.fieldOfView = Mathf.MoveTowards(cam.fieldOfView, CameraFovOrigin + (CameraAngleStack * 0.6f), Time.deltaTime * 20);
        else
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, CameraFovOrigin, Time.deltaTime * 5);
    }
    
    // 색 구조 비교
    public bool CompareStructure(ObjectQueue queue_1, ObjectQueue queue_2)
    {
        // True only when all four colour flags match.
        if (queue_1.bCyan != queue_2.bCyan)
            return false;
        if (queue_1.bMagenta != queue_2.bMagenta)
            return false;
        if (queue_1.bYellow != queue_2.bYellow)
            return false;
        if (queue_1.bBlack != queue_2.bBlack)
            return false;

        return true;
    }

    // 충격 감지
    void OnTriggerEnter2D(Collider2D col)
    {
        // 목적지 충돌
        if (col.gameObject.layer == 9)
        {
            // Reads Obj_Queue[0], so the queue must be non-empty at contact. A matching goal lets
            // the ball through; a mismatch bounces it back.
            if (!CompareStructure(col.GetComponent<Obstacles>().Obstacle_Data, GameEngine.Obj_Queue[0]))
                Return(col.transform.parent.GetComponent<Animator>());
        }
        // 가시 충돌
        else if (col.gameObject.layer == 11)
        {
            if (!CompareStructure(col.GetComponent<Obstacles>().Obstacle_Data, GameEngine.Obj_Queue[0])) {
                // Ball 7 loses one life per mismatched thorn and dies only when Life reaches 0;
                // every other ball dies at once.
                if(PlayerData.SelectedBall == 7) {
                    Damaged();
                    if (Life <= 0) {
                        uiManager.DeadReason_Thorn.SetActive(true);
                        Dead();
                    }
                } else {
                    uiManager.DeadReason_Thorn.SetActive(true);
                    Dead();
                }
            }
        }
    }
    
    // 트리니티 데미지 목숨
    public void Damaged() {
        // Lowers Life, then uses the new value as the index of the ball to hide: going from 3 to 2
        // hides TrinityBall[2].
        Life--;

        engine.DeadEffect.SetActive(false);
        engine.DeadEffect.SetActive(true);

        TrinityBall[Life].gameObject.SetActive(false);

        bDamaged = true;

        Combo = 0;
        feverGuage = 0;
        CameraAngleStack = 0;
        engine.txt_Combo.GetComponent<UILabel>().alpha = 0;

        // Re-centres the survivors: two balls sit at x = ±0.3, and one sits at the origin.
        switch (Life) {
            case 1:
                TrinityBall[0].localPosition = new Vector3(0, 0, 0);
                break;
            case 2:
                TrinityBall[0].localPosition = new Vector3(0.3f, 0f, 0);
                TrinityBall[1].localPosition = new Vector3(-0.3f, 0f, 0);
                break;
        }
    }

    // 여신 스킬 대시
    void Dash() {
        GameEngine.Obj_Queue.Clear();
        GameEngine.QueueStack = 0;

        bDash = true;
    }
    
    // 원래 위치로 돌아가기
    void Return(Animator obstacleAnim) {
        // Bounce after a wrong-colour goal. It clears the queue and the combo, plays the hit
        // animations on both sides, and hands control to the return branch of Move.
        Global.soundAudio.PlayOneShot(Global.BlockSound);

        GameEngine.Obj_Queue.Clear();
        GameEngine.QueueStack = 0;

        Combo = 0;
        feverGuage = 0;
        CameraAngleStack = 0;
        engine.txt_Combo.GetComponent<UILabel>().alpha = 0;

        // This pair makes Move skip the queue and take the return branch on the next frame.
        bShoot = false;
        bReturn = true;

        obstacleAnim.SetTrigger("Hit");
        anim.SetTrigger("Hit");
    }
    
    // 사망
    public void Dead() {
        // Ends the run: feedback, camera and UI switch to the main scene, the run state and queue
        // are cleared, coins are banked, and the ball is deactivated.
        Handheld.Vibrate();
        Global.soundAudio.PlayOneShot(Global.DeadSound);

        if (PlayerData.ResolutionMode == 1)
            cam.backgroundColor = new Color(49f / 255f, 62f / 255f, 88f / 255f);

        engine.CameraParent.SetTrigger("Dead");
        engine.CameraParticle.SetActive(false);
        engine.Fog.gameObject.SetActive(false);
        engine.DeadEffect.SetActive(false);
        engine.DeadEffect.SetActive(true);
        
        uiManager.MainUI.SetActive(false);
        uiManager.InGame_UI.SetActive(false);
        
        uiManager.MainScene_UI.SetActive(true);

        TweenAlpha.Begin(uiManager.MainScene_UI, 1f, 1);

        // An idle ball records where it died; a ball in flight keeps its launch point.
        if (!bShoot && !bReturn)
            PrevDir = transform.position;

        engine.timerGuage.bStart = false;
        bShoot = false;
        bReturn = false;
        bDead = true;

        Combo = 0;
        feverGuage = 0;
        CameraAngleStack = 0;

        GameEngine.Obj_Queue.Clear();
        GameEngine.QueueStack = 0;

        engine.txt_Combo.GetComponent<UILabel>().alpha = 0;
        
        Instantiate(Resources.Load("Prefabs/DeadParticle"), transform.position, Quaternion.identity);

        // After a revive, only the coins above uiManager.nPrevCoin are added; for example, 30
        // coins with nPrevCoin 12 adds 18.
        if (UIManager.bRevive)
        {
            PlayerData.Coin += GameEngine.Coin - uiManager.nPrevCoin;
            // The total is persisted under the PlayerPrefs key "Coin".
            PlayerPrefs.SetInt("Coin", PlayerData.Coin);
        }
        else
        {
            PlayerData.Coin += GameEngine.Coin;
            PlayerPrefs.SetInt("Coin", PlayerData.Coin);
        }

        // Deactivating stops FixedUpdate and all further movement.
        gameObject.SetActive(false);
    }

    // 원형 이펙트 풀링
    void CircleEffectPool()
    {
        // 풀 객체 개수가 0보다 크면 검사 시작
        if (GameEngine.CircleEffect.Count > 0)
        {
            // Reuses the first inactive pooled effect and moves it onto the reached goal, Obs[0].
            for (int i = 0; i < GameEngine.CircleEffect.Count; i++)
            {
                // 비활성화 상태인가?
                if (!GameEngine.CircleEffect[i].activeInHierarchy)
                {
                    GameEngine.CircleEffect[i].SetActive(true);
                    GameEngine.CircleEffect[i].transform.position = GameEngine.Obs[0].transform.position;
                    return;
                }
            }

            // 모두 활성화 상태이면 새로 생성
            if (GameEngine.CircleEffect[GameEngine.CircleEffect.Count - 1].activeInHierarchy)
            {
                // No inactive effect was found, so a new one is created and added to the pool for
                // later reuse.
                GameObject CircleEffect = Instantiate(Resources.Load("Prefabs/Circle_Effect")) as GameObject;
                GameEngine.CircleEffect.Add(CircleEffect);
                CircleEffect.SetActive(true);
                CircleEffect.transform.position = GameEngine.Obs[0].transform.position;
            }
        }
        else
        {
            // 풀이 비어 있으므로 새로 생성합니다.
            GameObject CircleEffect = Instantiate(Resources.Load("Prefabs/Circle_Effect")) as GameObject;
            GameEngine.CircleEffect.Add(CircleEffect);
            CircleEffect.SetActive(true);
            CircleEffect.transform.position = GameEngine.Obs[0].transform.position;
        }
    }

    // 코인 파티클 풀링
    void CoinParticlePool()
    {
        // Same pooling as CircleEffectPool: reuse the first inactive coin particle, otherwise
        // create one and add it to GameEngine.CoinEffect.
        if (GameEngine.CoinEffect.Count > 0)
        {
            for (int i = 0; i < GameEngine.CoinEffect.Count; i++)
            {
                if (!GameEngine.CoinEffect[i].activeInHierarchy)
                {
                    GameEngine.CoinEffect[i].SetActive(true);
                    GameEngine.CoinEffect[i].transform.position = GameEngine.Obs[0].transform.position;
                    return;
                }
            }

            if (GameEngine.CoinEffect[GameEngine.CoinEffect.Count - 1].activeInHierarchy)
            {
                GameObject CoinEffect = Instantiate(Resources.Load("Prefabs/GetCoinParticle")) as GameObject;
                GameEngine.CoinEffect.Add(CoinEffect);
                CoinEffect.SetActive(true);
                CoinEffect.transform.position = GameEngine.Obs[0].transform.position;
            }
        }
        else
        {
            GameObject CoinEffect = Instantiate(Resources.Load("Prefabs/GetCoinParticle")) as GameObject;
            GameEngine.CoinEffect.Add(CoinEffect);
            CoinEffect.SetActive(true);
            CoinEffect.transform.position = GameEngine.Obs[0].transform.position;
        }
    }
}
