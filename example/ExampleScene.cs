// The start's scene: every object, tag and inspector field that the game's scripts look up, with
// the values the saved scene would hold. It does the engine's part only.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Each entry in Nations names one character-select button, "btn" plus the entry, so the order
	/// here is the order of the eight archer buttons built in BuildUI.
	/// </summary>
	public static class ExampleScene
	{
		public static readonly string[] Nations = { "Korea", "Italy", "Japan", "China", "Russia", "France", "Usa", "UK" };
		/// <summary>
		/// Each archer gets one SkinnedMeshRenderer child per entry, so all nine names exist under
		/// every Character object at once.
		/// </summary>
		static readonly string[] Hair = { "KOREA HAIR", "ITALY HAIR", "JAPAN HAIR", "CHINA HAIR", "RUSSIA HAIR", "FRANCE HAIR", "AMERICA HAIR", "U_K HAIR", "KOREA BOSS HAIR" };
		/// <summary>
		/// These 28 names plus SCORE_0 to SCORE_10 become the 39 emitters under EffectMng. The
		/// arrow fire and hit names given in BuildShop must match entries here.
		/// </summary>
		static readonly string[] Effects = {
			"eff_HIT_0", "eff_HIT_1_3", "eff_HIT_4_7", "eff_HIT_8_10", "eff_COMBO", "eff_Bonus", "eff_ArrowAdd", "eff_WIN", "eff_LOSE",
			"FIRE WORKS", "eff_LastShot", "eff_READY", "eff_PlayerTurn", "eff_OpponentTurn", "eff_Hurry", "eff_LastShotGuide",
			"eff_GameOver", "eff_Champion", "eff_NewRecordStamp", "eff_NewRecord", "eff_ArrowFire", "eff_ArrowHit",
			"eff_FlameFire", "eff_FlameHit", "eff_MoonFire", "eff_MoonHit", "eff_SunFire", "eff_SunHit" };
		/// <summary>
		/// All seven become root objects tagged CAMERA_POS. BuildCameras then looks each one up by
		/// name to place it, so renaming an entry here means changing that lookup too.
		/// </summary>
		static readonly string[] Cameras = { "MyPushStartCamera", "MyPushEndCamera", "ScoreCameraPos", "SelectCameraPos", "StageInfoCameraPos", "MyArrowCameraPos", "OtherArrowCameraPos" };

		/// <summary>
		/// The z of both targets, so every shot flies 70 units from archers standing near z 1 to 2.
		/// </summary>
		public const float TargetDistance = 70f;

		/// <summary>
		/// Set by Build before either scene is built, because BuildArrowPrefab and ItemPrefab
		/// parent their templates under it. The holder is deactivated, so in Unity its children are
		/// inactive in the hierarchy and GameObject.Find does not return them.
		/// </summary>
		static Transform s_Prefabs;

		/// <summary>Builds the named scene ("main", "menus" or "tools") and wakes it, as a scene load.</summary>
		public static void Build(string scene)
		{
			// The whole build sits between BeginLoad and EndLoad. Any name other than "tools"
			// builds the main scene, and only "menus" adds the XML menu objects.
			Scene.Reset();
			Scene.BeginLoad();
			s_Prefabs = Obj("Prefabs", null).transform;
			s_Prefabs.gameObject.SetActive(false);
			if (scene == "tools") BuildTools(); else BuildMain(scene == "menus");
			Scene.EndLoad();
		}

		/// <summary>
		/// With a null parent the object stays at the root. The tag is set only when one is given,
		/// so untagged objects keep the default.
		/// </summary>
		static GameObject Obj(string name, Transform parent, string tag = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			if (tag != null) go.tag = tag;
			return go;
		}
		/// <summary>
		/// The position is set after parenting, so it is local to the parent, or world space for a
		/// root object.
		/// </summary>
		static GameObject Obj(string name, Transform parent, Vector3 localPos, string tag = null)
		{
			GameObject go = Obj(name, parent, tag);
			go.transform.localPosition = localPos;
			return go;
		}
		/// <summary>
		/// Creates a fresh object for each component, so every control has its own named object.
		/// </summary>
		static T Add<T>(string name, Transform parent) where T : Component { return Obj(name, parent).AddComponent<T>(); }
		static SpriteText Label(string name, Transform parent, string text = "") { SpriteText t = Add<SpriteText>(name, parent); t.Text = text; return t; }
		static UIButton Button(string name, Transform parent) { return Add<UIButton>(name, parent); }
		/// <summary>
		/// The column count goes to _uvTieX with the index starting at 0. Every caller here passes
		/// 9 columns.
		/// </summary>
		static SimpleSprite Sprite(string name, Transform parent, int cols)
		{
			SimpleSprite s = Add<SimpleSprite>(name, parent);
			SpriteIndexing si = s.gameObject.AddComponent<SpriteIndexing>();
			si._uvTieX = cols; si.m_Index = 0;
			return s;
		}
		/// <summary>
		/// Names are the prefix plus the index. For example, Labels("lblSet0Player", board, 3)
		/// makes lblSet0Player0, lblSet0Player1 and lblSet0Player2, each with the text "0" unless
		/// another default is passed.
		/// </summary>
		static SpriteText[] Labels(string prefix, Transform parent, int n, string text = "0")
		{
			SpriteText[] a = new SpriteText[n];
			for (int i = 0; i < n; i++) a[i] = Label(prefix + i, parent, text);
			return a;
		}
		static AudioSource Sound(string name, Transform parent) { return Add<AudioSource>(name, parent); }
		/// <summary>
		/// Every tween gets the same value table, scale one over 0.5 s. Only the name tells the
		/// tweens apart.
		/// </summary>
		static iTweenEvent Tween(Component c, string name)
		{
			iTweenEvent e = c.gameObject.AddComponent<iTweenEvent>();
			e.tweenName = name;
			e.values = new Hashtable { { "scale", Vector3.one }, { "time", 0.5f } };
			return e;
		}

		/// <summary>
		/// The order matters: BuildSounds must run before BuildTargets, BuildArcher and the PlayMng
		/// line, since those fetch sound sources with GameObject.Find. BuildArrowPrefab must run
		/// before the archers, which both share the returned prefab.
		/// </summary>
		static void BuildMain(bool withMenus)
		{
			// Managers.
			Obj("GlobalValue", null).AddComponent<GlobalValue>();
			Obj("AndroidManager", null).AddComponent<AndroidManager>();
			Obj("AdFresca", null).AddComponent<AdFresca>();
			Obj("Facebook", null).AddComponent<Facebook>();
			Obj("GooglePurchaseManager", null).AddComponent<GooglePurchaseManager>();
			Obj("TStoreManager", null).AddComponent<TStoreManager>();
			Obj("SceneMng", null).AddComponent<SceneMng>();
			Obj("LevelOfDifficulty", null).AddComponent<LevelOfDifficulty>();
			BuildHitTable();
			BuildSounds();
			BuildEffects();
			BuildCameras();

			// Input.
			BowAim aim = Obj("InputMng", null, "INPUTMNG").AddComponent<BowAim>();
			aim.enabled = false;
			// The pad is handed to both archers, but only the player's MouseLook stores it.
			cJoystick pad = Obj("TouchPad", null).AddComponent<cJoystick>();

			BuildUI();
			BuildTargets();
			GameObject arrow = BuildArrowPrefab();
			BuildArcher("Player", "PLAYER", true, arrow, pad.gameObject);
			BuildArcher("OtherPlayer", "OTHERPLAYER", false, arrow, pad.gameObject);
			Obj("SelectStartPos", null, new Vector3(0, 0, 8));
			Obj("SelectEndPos", null, new Vector3(0, 0, 4));

			PlayMng play = Obj("PlayMng", null).AddComponent<PlayMng>();
			// SoundMng is found by name, so this depends on BuildSounds having run earlier in this
			// method.
			play.m_sndTotal = Sound("snd_Total", GameObject.Find("SoundMng").transform);

			if (withMenus)
			{
				Transform menus = Obj("XmlMenus", null).transform;
				Obj("uiSelectGame", menus).AddComponent<uiSelectGame>();
				Obj("uiSelectLeague", menus).AddComponent<uiSelectLeague>();
				Obj("bonusLeagueSelect", menus).AddComponent<bonusLeagueSelect>();
			}
		}

		/// <summary>
		/// Fills 8 stage rows of 11 probabilities, one per score from 0 to 10, and relies on
		/// m_HitTable and m_Percent already having at least those many slots. Each row sums to 1 up
		/// to float rounding.
		/// </summary>
		static void BuildHitTable()
		{
			HitTable table = Obj("HitTable", null).AddComponent<HitTable>();
			for (int s = 0; s < 8; s++)
			{
				// Later rivals land higher: weight (k+1)^(0.6 * stage) for score k, normalised.
				HitPercent row = new HitPercent();
				double sum = 0;
				double[] w = new double[11];
				// Stage 0 uses exponent 0.6, which gives weights from 1 for score 0 to about 4.22
				// for score 10, summing to about 30.93. So score 10 gets about 0.136 and score 0
				// about 0.032. By stage 7 the exponent is 4.8 and the top scores dominate.
				for (int k = 0; k < 11; k++) { w[k] = System.Math.Pow(k + 1, 0.6 * (s + 1)); sum += w[k]; }
				for (int k = 0; k < 11; k++) row.m_Percent[k] = (float)(w[k] / sum);
				table.m_HitTable[s] = row;
			}
		}

		/// <summary>
		/// Each sound is its own child AudioSource named as listed. Snd finds them later by these
		/// exact names, so they must stay unique and active.
		/// </summary>
		static void BuildSounds()
		{
			Transform snd = Obj("SoundMng", null).transform;
			snd.gameObject.AddComponent<SoundMng>();
			foreach (string n in new[] { "snd_Push", "snd_Fire", "snd_Victory", "snd_Lose", "snd_Clear", "snd_3Limit",
				"snd_Target0_4", "snd_Target6", "snd_Target7", "snd_Target8", "snd_Target9", "snd_Target10", "snd_Target9_10" })
				Sound(n, snd);
			Transform bgm = Obj("BgmMng", null).transform;
			bgm.gameObject.AddComponent<BgmMng>();
			foreach (string n in new[] { "QR_MenuBGM", "QR_MatchBGM", "QR_WinBGM", "QR_LoseBGM", "QR_VictoryBGM" })
				Sound(n, bgm);
		}

		/// <summary>
		/// GameObject.Find returns null for a missing or inactive name, and the GetComponent call
		/// then throws NullReferenceException, so this may only be called after BuildSounds.
		/// </summary>
		static AudioSource Snd(string name) { return GameObject.Find(name).GetComponent<AudioSource>(); }

		/// <summary>
		/// Every emitter is tagged EFFECT_EMIT, carries both a ParticleSystem and a
		/// ParticleEmitter, and gets a 0.5 maxEnergy.
		/// </summary>
		static void BuildEffects()
		{
			Transform fx = Obj("EffectMng", null).transform;
			fx.gameObject.AddComponent<EffectMng>();
			List<string> names = new List<string>(Effects);
			// The loop is inclusive, which adds SCORE_0 through SCORE_10, one per possible ring
			// score.
			for (int i = 0; i <= 10; i++) names.Add("SCORE_" + i);
			foreach (string n in names)
			{
				GameObject e = Obj(n, fx, "EFFECT_EMIT");
				e.AddComponent<ParticleSystem>();
				e.AddComponent<ParticleEmitter>().maxEnergy = 0.5f;
			}
		}

		static void BuildCameras()
		{
			// The seven markers are root objects, so the positions set below are world positions.
			foreach (string n in Cameras) Obj(n, null, "CAMERA_POS");
			GameObject.Find("MyPushStartCamera").transform.position = new Vector3(3, 1.44f, 2);
			GameObject.Find("MyPushEndCamera").transform.position = new Vector3(3, 1.44f, 3);
			GameObject.Find("ScoreCameraPos").transform.position = new Vector3(0, 2, -6);
			GameObject.Find("SelectCameraPos").transform.position = new Vector3(0, 1.5f, -4);
			GameObject.Find("StageInfoCameraPos").transform.position = new Vector3(0, 3, -8);
			GameObject.Find("MyArrowCameraPos").transform.position = new Vector3(3.5f, 2, 2);
			GameObject.Find("OtherArrowCameraPos").transform.position = new Vector3(-3.5f, 2, 2);

			// The main camera is a child of SelectCameraPos at zero offset, so it starts at that
			// marker's world point (0, 1.5, -4).
			GameObject main = Obj("Main Camera", GameObject.Find("SelectCameraPos").transform, Vector3.zero, "MainCamera");
			main.AddComponent<Camera>().fieldOfView = 60;
			main.AddComponent<Animation>();
			CameraMng cameraMng = Obj("CameraMng", null).AddComponent<CameraMng>();
			cameraMng.m_LookAt = true;
			cameraMng.m_PlayAni = string.Empty;
			// A separate camera carries the UI_CAMERA tag, with orthographic size 400.
			Obj("UICamera", null, "UI_CAMERA").AddComponent<Camera>().orthographicSize = 400;
		}

		static void BuildTargets()
		{
			// The targets sit at x 3 and -3, the same x as the player's and the rival's bone and
			// aim camera in BuildArcher.
			BuildTarget("TargetMy", "TargetCenterMy", 3);
			BuildTarget("TargetOther", "TargetCenterOther", -3);
		}

		/// <summary>
		/// Builds a flat fan in the XY plane. Vertex 0 is left at the origin as the hub, and the 48
		/// rim vertices follow it. Triangle i joins the hub, rim i+1 and the next rim vertex; for i
		/// = 47, (48 % 48) + 1 wraps back to vertex 1, closing the disc.
		/// </summary>
		static Mesh Disc(float radius)
		{
			const int n = 48;
			Mesh m = new Mesh();
			Vector3[] v = new Vector3[n + 1];
			int[] t = new int[n * 3];
			for (int i = 0; i < n; i++)
			{
				float a = 2 * Mathf.PI * i / n;
				v[i + 1] = new Vector3(Mathf.Cos(a) * radius, Mathf.Sin(a) * radius, 0);
				t[i * 3] = 0; t[i * 3 + 1] = i + 1; t[i * 3 + 2] = (i + 1) % n + 1;
			}
			m.vertices = v; m.triangles = t;
			return m;
		}

		/// <summary>
		/// The target and its centre marker are separate root objects at the same point. The ten
		/// ring colliders and the board behind them are children of the target, all on layer 8 and
		/// tagged TARGET.
		/// </summary>
		static void BuildTarget(string name, string center, float x)
		{
			Vector3 pos = new Vector3(x, 1.44f, TargetDistance);
			GameObject target = Obj(name, null, pos);
			cTarget ct = target.AddComponent<cTarget>();
			Obj(center, null, pos);
			// Ring k reaches (11 - k) x 0.055 from the centre; higher rings sit a hair in front.
			for (int k = 1; k <= 10; k++)
			{
				// The rings sit at negative z, the archers' side, so ring 10, the smallest at
				// radius 0.055, is the nearest. Ring 1 has radius 0.55.
				GameObject ring = Obj(k + "_POINT", target.transform, new Vector3(0, 0, -0.001f * k), "TARGET");
				ring.layer = 8;
				ring.AddComponent<MeshCollider>().sharedMesh = Disc((11 - k) * 0.055f);
			}
			// The 3 by 3 board sits 0.05 behind the rings and catches shots that miss every ring.
			GameObject board = Obj("TargetBoard", target.transform, new Vector3(0, 0, 0.05f), "TARGET");
			board.layer = 8;
			board.AddComponent<BoxCollider>().size = new Vector3(3, 3, 0.05f);
			// These lookups need BuildSounds to have run first.
			ct.m_snd0_4 = Snd("snd_Target0_4"); ct.m_snd6 = Snd("snd_Target6"); ct.m_snd7 = Snd("snd_Target7");
			ct.m_snd8 = Snd("snd_Target8"); ct.m_snd9 = Snd("snd_Target9"); ct.m_snd10 = Snd("snd_Target10"); ct.m_snd9_10 = Snd("snd_Target9_10");
		}

		/// <summary>
		/// The template lives under the inactive Prefabs holder. It returns the holder, not the
		/// body, so the CArrow, Rigidbody and sound sit one level down.
		/// </summary>
		static GameObject BuildArrowPrefab()
		{
			GameObject holder = Obj("Arrow", s_Prefabs);
			GameObject body = Obj("ArrowBody", holder.transform);
			CArrow arrow = body.AddComponent<CArrow>();
			body.AddComponent<Rigidbody>();
			body.AddComponent<Animation>();
			arrow.m_sndColl = body.AddComponent<AudioSource>();
			// AttachPos is 0.65 along the body's local z.
			Obj("AttachPos", body.transform, new Vector3(0, 0, 0.65f));
			return holder;
		}

		/// <summary>
		/// Both archers are built the same way. mine chooses x = 3 or -3, the aim camera name and
		/// whether MouseLook is added. The bone is placed at z 1 and the aim camera at z 2, both at
		/// the targets' height of 1.44.
		/// </summary>
		static void BuildArcher(string name, string tag, bool mine, GameObject arrow, GameObject pad)
		{
			GameObject root = Obj(name, null, tag);
			cBow bow = root.AddComponent<cBow>();
			bow.m_MyPlayer = mine;
			// The shot goes by itself when the 10 s countdown runs out.
			bow.m_LimitPushTime = 10;
			bow.m_tmArrow = arrow.transform;
			bow.m_sndPush = Snd("snd_Push"); bow.m_sndFire = Snd("snd_Fire"); bow.m_sndVictroy = Snd("snd_Victory");
			bow.m_sndLose = Snd("snd_Lose"); bow.m_sndClear = Snd("snd_Clear"); bow.m_snd3Limit = Snd("snd_3Limit");
			float x = mine ? 3 : -3;
			Obj("ARROW_bone", root.transform, new Vector3(x, 1.44f, 1));
			GameObject cam = Obj(mine ? "AimCamera" : "AimCameraOther", root.transform, new Vector3(x, 1.44f, 2), "CAMERA_POS");
			if (mine)
			{
				// Only the player's aim camera gets a MouseLook. It starts disabled, with both
				// sensitivities set to 0.2 and the touch pad as its rotate source.
				MouseLook look = cam.AddComponent<MouseLook>();
				look.rotateTouchPad = pad;
				look.enabled = false;
				look.sensitivityX = look.sensitivityY = 0.2f;
			}

			GameObject character = Obj("Character", root.transform);
			character.AddComponent<CharacterSet>();
			character.AddComponent<Animation>();
			// The Character holds 16 renderers: the nine hair meshes, BODY and six bows. The bow
			// names must match the attach names the shop's BowInfo entries give.
			foreach (string h in Hair) Add<SkinnedMeshRenderer>(h, character.transform);
			Add<SkinnedMeshRenderer>("BODY", character.transform);
			foreach (string b in new[] { "BOW", "HUNTER BOW", "SALAMANDER BOW", "GLACIAL BOW", "SYLPHID BOW", "ANGEL BOW" })
				Add<SkinnedMeshRenderer>(b, character.transform);
			Obj("TROPHY", character.transform);
		}

		/// <summary>
		/// Every panel is a child of UI, and each panel's script is stored on UIMng. Main game and
		/// score board are built in the middle of this method so they come after stage ready.
		/// </summary>
		static void BuildUI()
		{
			Transform ui = Obj("UI", null).transform;
			UIMng mng = ui.gameObject.AddComponent<UIMng>();
			Obj("UIPanelMng", ui).AddComponent<UIPanelManager>();

			// Title.
			Transform title = Obj("pnlTitle", ui).transform;
			uiMainMenu menu = title.gameObject.AddComponent<uiMainMenu>();
			menu.m_Tournament = Button("btnTournament", title); menu.m_Challenge = Button("btnChallenge", title);
			menu.m_Option = Button("btnOption", title); menu.m_Ranking = Button("btnRanking", title);
			menu.m_Exit = Button("btnExit", title); menu.m_FaceBook = Button("btnFacebook", title); menu.m_Kakao = Button("btnKakao", title);
			mng.m_scMainMenu = menu;

			// Character select.
			Transform select = Obj("pnlCharacterSelect", ui).transform;
			uiCharacterSelect cs = select.gameObject.AddComponent<uiCharacterSelect>();
			cs.m_Back = Button("btnBack", select); cs.m_Start = Button("btnStart", select);
			cs.m_Select = Button("btnSelectMark", select); cs.m_Shop = Button("btnShop", select);
			cs.m_Archer = new UIButton[8];
			// Each of the eight nation buttons gets its own sbtnClearChar child, so that name
			// appears eight times and is only unique under its button.
			for (int i = 0; i < 8; i++)
			{
				cs.m_Archer[i] = Button("btn" + Nations[i], select);
				Obj("sbtnClearChar", cs.m_Archer[i].transform);
			}
			mng.m_scCharacterSelect = cs;

			// Stage ready.
			Transform ready = Obj("pnlStageReady", ui).transform;
			uiStageReady sr = ready.gameObject.AddComponent<uiStageReady>();
			// The ready sprites use 9-column sheets, the same as the country sprites elsewhere.
			sr.m_Player = Sprite("ssReadyPlayer", ready, 9).transform; sr.m_Other = Sprite("ssReadyOther", ready, 9).transform;
			sr.m_StageNum = Sprite("ssStageNum", ready, 9).transform;
			sr.m_Stage = Obj("Stage", ready); sr.m_Final = Obj("Final", ready);
			mng.m_scStageReady = sr;

			BuildMainGame(ui, mng);
			BuildScoreBoard(ui, mng);

			// Best record (the ranking panel).
			Transform best = Obj("pnlRanking", ui).transform;
			uiBestRecord br = best.gameObject.AddComponent<uiBestRecord>();
			// The record starts as a fresh QA_RECORD, and the panel's own eff_NewRecord child
			// shares its name with the emitter under EffectMng.
			br.m_BestScore = new QA_RECORD();
			br.m_uiArrowCount = Label("lblBestArrow", best); br.m_uiMaxCombo = Label("lblBestCombo", best);
			br.m_Character = Sprite("ssBestCountry", best, 9).transform; br.m_uiScore = Label("lblBestScore", best);
			Obj("eff_NewRecord", best);
			mng.m_scBestRecord = br;

			// Option.
			Transform opt = Obj("pnlOption", ui).transform;
			uiOption op = opt.gameObject.AddComponent<uiOption>();
			op.m_Touch = Add<UIRadioBtn>("rdoTouch", opt); op.m_Tilt = Add<UIRadioBtn>("rdoTilt", opt);
			op.m_VibrationOn = Add<UIRadioBtn>("rdoVibrationOn", opt); op.m_VibrationOff = Add<UIRadioBtn>("rdoVibrationOff", opt);
			op.m_SFXVolume = Add<UISlider>("sldSFX", opt); op.m_BGMVolume = Add<UISlider>("sldBGM", opt);
			op.m_Close = Button("btnOptionClose", opt);
			mng.m_scOption = op;

			// Tutorials.
			foreach (string guide in new[] { "2", "3" })
			{
				Transform g = Obj("pnlGuideCommon" + guide, ui).transform;
				// Two guide panels, pnlGuideCommon2 and pnlGuideCommon3, each wire only their end
				// button.
				g.gameObject.AddComponent<uiTutorial>().m_TutorialEnd = Button("btnGuideEnd" + guide, g);
			}

			BuildChallengeResult(ui, mng);
			BuildShop(ui, mng);

			// Purchase.
			Transform pur = Obj("Purchase", ui, new Vector3(150, 150, 0)).transform;
			uiPurchase pu = pur.gameObject.AddComponent<uiPurchase>();
			pu.m_Close = Button("btnPurchaseClose", pur); pu.m_QBig = Label("lblPurchaseQBig", pur, "0");
			pu.m_PurchaseQBig = new UIButton[6]; pu.m_Price = new SpriteText[6];
			// Six buy buttons are paired by index with six price labels, btnQBig0 with lblPrice0
			// and so on.
			for (int i = 0; i < 6; i++) { pu.m_PurchaseQBig[i] = Button("btnQBig" + i, pur); pu.m_Price[i] = Label("lblPrice" + i, pur); }
			mng.m_scPurchase = pu; mng.m_Purchase = pur.gameObject;

			// Message box.
			Transform box = Obj("MessageBox", ui).transform;
			uiMessageBox mb = box.gameObject.AddComponent<uiMessageBox>();
			Label("lblMessage", box);
			mb.m_Yes = Button("btnYes", box); mb.m_No = Button("btnNo", box);
			mb.m_SelectItem = new ItemInfo();
			mng.m_scMessageBox = mb; mng.m_MessageBox = box.gameObject;

			Obj("pnlAllClear", ui);
		}

		/// <summary>
		/// Tournament and challenge scores sit under separate parents, so UIMng can hold each group
		/// as one object. The wind script shares the pnlMainGame object with uiMainGame.
		/// </summary>
		static void BuildMainGame(Transform ui, UIMng mng)
		{
			Transform game = Obj("pnlMainGame", ui).transform;
			uiMainGame mg = game.gameObject.AddComponent<uiMainGame>();
			mg.m_PlayerCountry = Sprite("ssPlayerCountry", game, 9); mg.m_OtherCountry = Sprite("ssOtherCountry", game, 9);
			Transform tour = Obj("TournamentScore", game).transform;
			mg.m_PlayerSetScore = Label("lblPlayerSet", tour, "0"); mg.m_PlayerTotalScore = Label("lblPlayerTotal", tour, "0");
			// The three per-shot labels start empty, while the set and total labels start at "0".
			mg.m_PlayerScore = Labels("lblPlayerScore", tour, 3, "");
			mg.m_CpuSetScore = Label("lblCpuSet", tour, "0"); mg.m_CpuTotalScore = Label("lblCpuTotal", tour, "0");
			mg.m_CpuScore = Labels("lblCpuScore", tour, 3, "");
			Transform chal = Obj("ChallengeScore", game).transform;
			mg.m_ChallengeScore = Label("lblChallengeScore", chal); mg.m_ChallengeTotalScore = Label("lblChallengeTotal", chal);
			mg.m_ComboCount = Label("lblCombo", chal, "0");
			mg.m_ArrowBar = Add<UIProgressBar>("barArrow", chal);
			mg.m_Aim = Obj("Aim", game); mg.m_WindDir = Obj("WindDir", game);
			// The remaining time starts at "10", the same value as the archers' m_LimitPushTime.
			mg.m_RemainTime = Label("lblRemainTime", game, "10"); mg.m_ArrowCount = Label("lblArrowCount", game);
			mg.m_Pause = Button("btnPause", game); mg.m_StageNum = Label("lblStageNum", game, "1");
			mng.m_scMainGame = mg;
			mng.m_TournamentScore = tour.gameObject; mng.m_ChanllengeScore = chal.gameObject;

			uiWind wind = game.gameObject.AddComponent<uiWind>();
			wind.m_WindPower = Label("lblWindPower", game, "0"); wind.m_WindDir = Button("WindArrow", game);
			wind.m_WindPanel = Obj("WindPanel", game);
			mng.m_scWind = wind;
		}

		/// <summary>
		/// Builds 5 set rows of 3 shots per side, 30 labels named like lblSet2Cpu1. It relies on
		/// m_BowScore already having at least 5 slots.
		/// </summary>
		static void BuildScoreBoard(Transform ui, UIMng mng)
		{
			Transform board = Obj("pnlTotalScoreBoard", ui).transform;
			uiScoreBorad sb = board.gameObject.AddComponent<uiScoreBorad>();
			sb.m_PlayerCountry = Sprite("ssBoardPlayerFlag", board, 9); sb.m_OtherCountry = Sprite("ssBoardOtherFlag", board, 9);
			sb.m_PlayerSetScore = Label("lblBoardPlayerSet", board, "0"); sb.m_PlayerTotalScore = Label("lblBoardPlayerTotal", board, "0");
			sb.m_CpuSetScore = Label("lblBoardCpuSet", board, "0"); sb.m_CpuTotalScore = Label("lblBoardCpuTotal", board, "0");
			sb.m_Player = Sprite("ssBoardPlayer", board, 9).transform; sb.m_Challenge = Sprite("ssBoardOther", board, 9).transform;
			for (int s = 0; s < 5; s++)
			{
				BowScore row = new BowScore();
				row.m_PlayerScore = Labels("lblSet" + s + "Player", board, 3);
				row.m_CpuScore = Labels("lblSet" + s + "Cpu", board, 3);
				sb.m_BowScore[s] = row;
			}
			mng.m_scScoreBorad = sb;
		}

		static void BuildChallengeResult(Transform ui, UIMng mng)
		{
			Transform res = Obj("pnlChallengeResult", ui).transform;
			uiChallengeResult cr = res.gameObject.AddComponent<uiChallengeResult>();
			// The result titles are UIButtons even though their names start with lbl. Each of the
			// ten controls gets its own named tween below.
			cr.m_Arrow = Button("lblResultArrowTitle", res); cr.m_MaxCombo = Button("lblResultComboTitle", res);
			cr.m_Score = Button("lblResultScoreTitle", res); cr.m_BestScore = Button("lblResultBestTitle", res);
			cr.m_GetCynoNix = Button("lblResultQBigTitle", res);
			cr.m_ArrowCount = Label("lblResultArrow", res); cr.m_MaxComboValue = Label("lblResultCombo", res);
			cr.m_TotalScore = Label("lblResultScore", res); cr.m_BestScoreVal = Label("lblResultBest", res);
			cr.m_GetCynoNixVal = Label("lblResultQBig", res);
			Tween(cr.m_Arrow, "showResultArrow"); Tween(cr.m_MaxCombo, "showResultCombo"); Tween(cr.m_Score, "showResultScore");
			Tween(cr.m_BestScore, "showResultBestScore"); Tween(cr.m_GetCynoNix, "showResultCynoNix");
			Tween(cr.m_ArrowCount, "showResultArrowVal"); Tween(cr.m_MaxComboValue, "showResultComboVal");
			Tween(cr.m_TotalScore, "showResultScoreVal"); Tween(cr.m_BestScoreVal, "showResultBestScoreVal");
			Tween(cr.m_GetCynoNixVal, "showResultCynoNixVal");
			cr.m_EffNewRecord = Obj("effResultNewRecord", res);
			cr.m_FaceBook = Button("btnResultFacebook", res); cr.m_Kakao = Button("btnResultKakao", res);
			cr.m_Shop = Button("btnResultShop", res);
			mng.m_scChallengeResult = cr;
		}

		/// <summary>
		/// A shop entry template under the inactive Prefabs holder. The price value label sits
		/// under Price, and the lock text under Disable, so hiding either parent hides its label
		/// too.
		/// </summary>
		static GameObject ItemPrefab(string name)
		{
			GameObject item = Obj(name, s_Prefabs);
			item.AddComponent<UIListItemContainer>();
			uiShopItem si = item.AddComponent<uiShopItem>();
			si.m_BaseButton = item.AddComponent<UIButton>();
			si.m_SpriteIndexing = Obj("Icon", item.transform).AddComponent<SpriteIndexing>();
			// Shop icons use a 4-column sheet, unlike the 9 columns of the country sprites.
			si.m_SpriteIndexing._uvTieX = 4;
			si.m_ItemName = Label("Name", item.transform); si.m_Desc = Label("Desc", item.transform);
			si.m_Price = Obj("Price", item.transform).transform;
			si.m_QBig = Label("QBig", si.m_Price);
			si.m_Equip = Obj("Equip", item.transform).transform; si.m_Disable = Obj("Disable", item.transform).transform;
			si.m_LockCondition = Label("LockCondition", si.m_Disable);
			return item;
		}

		/// <summary>
		/// The attributes come in pairs of an ATTRIBUTE and a float. For example, windPower, 6f,
		/// aim, 0.9f adds two entries. An odd count fails at i + 1. An int in a value slot fails
		/// the float unboxing cast, which is why literals like 6f are used.
		/// </summary>
		static BowInfo Bow(string name, int qbig, string attach, string desc, string lockCondition, int icon, bool locked, params object[] attributes)
		{
			BowInfo b = new BowInfo { m_QBig = qbig, m_Name = name, m_Desc = desc, m_LockCondition = lockCondition, m_IconIndex = icon, m_Lock = locked, m_AttatchBowName = attach };
			for (int i = 0; i < attributes.Length; i += 2)
				b.m_AttributeList.Add(new BowAttribute { m_Attribute = (BowAttribute.ATTRIBUTE)attributes[i], m_Value = (float)attributes[i + 1] });
			return b;
		}

		static ArrowInfo Arrow(string name, int qbig, string fire, string hit, string desc, string lockCondition, int icon, bool locked)
		{
			return new ArrowInfo { m_QBig = qbig, m_Name = name, m_Desc = desc, m_LockCondition = lockCondition, m_IconIndex = icon, m_Lock = locked, m_FireEffectName = fire, m_HitEffectName = hit };
		}

		static void BuildShop(Transform ui, UIMng mng)
		{
			Transform shop = Obj("Shop", ui).transform;
			uiShop sh = shop.gameObject.AddComponent<uiShop>();
			sh.m_Close = Button("btnShopClose", shop); sh.m_QBigBuy = Button("btnQBigBuy", shop);
			sh.m_QBig = Label("lblShopQBig", shop, "0");
			sh.m_BowList = Add<UIScrollList>("BowList", shop); sh.m_ArrowList = Add<UIScrollList>("ArrowList", shop);
			sh.m_BowItemPrefab = ItemPrefab("BowItem"); sh.m_ArrowItemPrefab = ItemPrefab("ArrowItem");
			sh.m_BowTab = Add<UIPanelTab>("tabBow", shop); sh.m_ArrowTab = Add<UIPanelTab>("tabArrow", shop);
			BowAttribute.ATTRIBUTE aim = BowAttribute.ATTRIBUTE.Aim, windDir = BowAttribute.ATTRIBUTE.WindDirRange,
				windPower = BowAttribute.ATTRIBUTE.WindPower, breath = BowAttribute.ATTRIBUTE.BreathPower, gauge = BowAttribute.ATTRIBUTE.ArrowGauge;
			// The training bow and training arrow are the only entries marked both bought and
			// equipped, so each list starts with a default in use.
			BowInfo basic = Bow("Training Bow", 0, "BOW", "A plain bow.", "", 0, false);
			basic.m_Buy = basic.m_Equip = true;
			sh.m_BowInfoList = new List<BowInfo> {
				basic,
				Bow("Hunter II", 3000, "HUNTER BOW", "Smaller aim marker.", "", 1, false, aim, 0.8f),
				Bow("Salamander III", 5000, "SALAMANDER BOW", "Wind never passes 6.", "Clear 1 nation", 2, true, windPower, 6f, aim, 0.9f),
				Bow("Glacial Ice III", 8000, "GLACIAL BOW", "Steady breath.", "Clear 4 nations", 3, true, breath, -0.005f),
				Bow("Sylphid III", 10000, "SYLPHID BOW", "Wind keeps its course.", "Best score 1,000", 4, true, windDir, -0.05f),
				Bow("Angel Wing", 30000, "ANGEL BOW", "Fills the arrow gauge faster.", "Clear all 8 nations", 5, true, aim, 0.7f, gauge, 0.5f),
			};
			ArrowInfo plain = Arrow("Training Arrow", 0, "eff_ArrowFire", "eff_ArrowHit", "A plain arrow.", "", 0, false);
			plain.m_Buy = plain.m_Equip = true;
			sh.m_ArrowInfoList = new List<ArrowInfo> {
				plain,
				Arrow("Flame Arrow", 2000, "eff_FlameFire", "eff_FlameHit", "Burns on the way.", "", 1, false),
				Arrow("Crescent III", 6000, "eff_MoonFire", "eff_MoonHit", "Moonlit trail.", "Best score 3,000", 2, true),
				Arrow("Solar Flare III", 12000, "eff_SunFire", "eff_SunHit", "Blazing trail.", "Best score 5,000", 3, true),
			};
			mng.m_scShop = sh; mng.m_Shop = shop.gameObject;
		}

		/// <summary>
		/// The tools scene shares only AndroidManager with the main scene. Its objects are
		/// independent and set up side by side.
		/// </summary>
		static void BuildTools()
		{
			Obj("AndroidManager", null).AddComponent<AndroidManager>();
			Obj("TextFileSystem", null).AddComponent<cTextFileSystem>();

			// The ranking table.
			Transform ranking = Obj("RankingTable", null).transform;
			ranking.gameObject.AddComponent<uiRanking>();
			// Ten rows named Rank1 to Rank10. Each has the same three child names, so they are
			// only unique within their row.
			for (int i = 1; i <= 10; i++)
			{
				Transform row = Obj("Rank" + i, ranking).transform;
				Add<SimpleSprite>("ssCountry", row); Label("textStage", row); Label("textScore", row);
			}

			// The screen size labels.
			Transform size = Obj("ScreenSize", null).transform;
			size.gameObject.AddComponent<TestScript>();
			Label("textWidth", size); Label("textHeight", size);

			// A flag sprite of a 4x2 sheet.
			GameObject flag = Obj("SpriteSheet", null);
			flag.AddComponent<MeshRenderer>();
			SpriteIndexing si = flag.AddComponent<SpriteIndexing>();
			si._uvTieX = 4; si._uvTieY = 2; si.m_Index = 5;

			// Ground and a curved wall along three points.
			LayerMask.SetLayerName(9, "Ground");
			// The box is 1 high and centred at y -0.5, so its top face lies at y 0.
			GameObject ground = Obj("Ground", null, new Vector3(0, -0.5f, 0), "PLANE");
			ground.layer = 9;
			ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
			GameObject wallPath = Obj("WallPath", null);
			ObvobexBezierCurve curve = wallPath.AddComponent<ObvobexBezierCurve>();
			curve.autoSmooth = true; curve.GizmoSubdivision = 10;
			Obj("P0", wallPath.transform, new Vector3(0, 2, 0)).AddComponent<ObvobexBezierTriple>();
			Obj("P1", wallPath.transform, new Vector3(10, 2, 10)).AddComponent<ObvobexBezierTriple>();
			Obj("P2", wallPath.transform, new Vector3(20, 2, 0)).AddComponent<ObvobexBezierTriple>();
			// Smooth runs only after the three control points exist as children of the path.
			curve.Smooth();
			CurvedWall wall = wallPath.AddComponent<CurvedWall>();
			wall.wall = Obj("Wall", wallPath.transform);
			// Layer 9 is the Ground layer named above, the one the box sits on.
			wall.raycastLayer = 9;
			wall.wallMaterial = new Material { name = "WallMaterial" };

			// The trajectory preview from a bow.
			Obj("Player", null).AddComponent<cBow>().enabled = false;
			GameObject dist = Obj("ArrowDistance", null);
			dist.AddComponent<GUIText>();
			GameObject launcher = Obj("Launcher", null, new Vector3(0, 1.5f, 0));
			// In Unity a -30 degree turn about x tilts the launcher's forward axis 30 degrees
			// upward.
			launcher.transform.rotation = Quaternion.Euler(-30, 0, 0);
			cTrajectorySimulation sim = launcher.AddComponent<cTrajectorySimulation>();
			sim.sightLine = launcher.AddComponent<LineRenderer>();
			sim.m_Render = true;

			// A biped with its bones, and a camera with per-layer cull distances.
			GameObject biped = Obj("Biped", null);
			biped.AddComponent<CsBiped>();
			GameObject pelvis = Obj("Bip01 Pelvis", biped.transform, new Vector3(0, 1, 0));
			Obj("Bip01 Spine", pelvis.transform, new Vector3(0, 0.3f, 0)).AddComponent<CsBipedBone>();
			Obj("Loose Bone", null).AddComponent<CsBipedBone>();
			GameObject cam = Obj("LayerCamera", null);
			// The mask keeps layers 0 and 9 only: 1 + 512 = 513.
			cam.AddComponent<Camera>().cullingMask = (1 << 0) | (1 << 9);
			float[] distances = new float[32];
			// Only layer 9 gets a distance, 150. The other 31 entries are left at 0.
			distances[9] = 150;
			cam.AddComponent<CameraLayersDistance>().layerCullDistances = distances;
		}
	}
}
