/*
 * Runs a side-scrolling dash game on the DX library. Main opens a window, loads every image and
 * sound once in GameLoad, then alternates between the title screen (TitleInit, TitleMain) and
 * rounds that ActInit prepares and ActMain plays. All state lives in static fields shared by every
 * method, so call order matters: TitleMain sets i難易度 before ActInit reads it, and iイベント番号 must be
 * set before EventInit loads that event's script. Each frame starts in FrameStart, which paces the
 * loop and splits pad input into held and newly pressed bits. CharMove, MapHitCheck and
 * GetChipParam resolve movement against the tile grid iマップデータ, and the draw methods turn map
 * pixels into screen pixels by adding the base offsets and fマップ基準Ｘ.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace action_dash
{
    partial class Game
    {
        //---定数---//

        // 座標系
        private const int IマップベースＸ = 32;	// マップ画像　表示開始Ｘ座標
        /// <summary>
        /// Both base offsets are added to every map-space coordinate when tiles, characters and
        /// snow are drawn, so map pixel (0,0) appears at screen (32,28).
        /// </summary>
        private const int IマップベースＹ = 28;	// マップ画像　表示開始Ｙ座標

        // 画面関連
        private const int I画面幅 = 768;				// 表示画面幅
        /// <summary>
        /// Also the Y past which SnowMove removes a flake; I画面幅 bounds the X at which flakes spawn
        /// and the scroll range in which the campfire is drawn.
        /// </summary>
        private const int I画面高 = 320;				// 同　　　高さ

        // 各種数値
        private const int Iチップサイズ = 32;			// ブロック１つの大きさ
        /// <summary>
        /// With 32-pixel chips the map spans 400 × 32 = 12800 pixels across and 10 × 32 = 320 down;
        /// GetChipParam reads anything outside it as 0.
        /// </summary>
        private const int Iマップ幅 = 400;			// マップデータサイズ（幅）
        private const int Iマップ高 = 10;				// マップデータサイズ（高さ）
        /// <summary>
        /// DrawActScreen draws one extra column on each side of these 25, 27 in all, so tiles cut
        /// by the screen edges are still filled.
        /// </summary>
        private const int I表示マップ幅 = 25;				// マップ表示数（幅）

        private const float F重力加速度 = 0.3f;			// 落下速度の加速値（重力）
        private const float Fジャンプ力 = 9f;			// ジャンプ時の高度

        private const float F移動速度 = 0.1f;			// 初期移動速度
        /// <summary>
        /// Caps fＰ最高速度 in GetSoundGem and scales DrawActScreen's effects: ghost i appears once
        /// |speed| reaches 12 * i / 5, and speed-gauge boxes from index 9 up are red.
        /// </summary>
        private const float F最高速度 = 12f;			// 移動速度の上限

        private const int Iキャラサイズ = 64;			// キャラチップサイズ
        /// <summary>
        /// DrawChara subtracts this half size, so the stored X and Y mark the centre of the
        /// 64-pixel sprite.
        /// </summary>
        private const int IキャラＨサイズ = 32;			// キャラチップ半サイズ
        private const int IＣＸサイズ = 30;				// キャラ当たり判定サイズ（X方向）
        private const int IＣＹサイズ = 60;				// キャラ当たり判定サイズ（Y方向）
        /// <summary>
        /// Half extents of the 30 × 60 hit box; a box centred on (x, y) spans x ± 15 and y ± 30.
        /// </summary>
        private const float FＣＸＨサイズ = 15f;			// キャラ当たり判定サイズ（X方向）
        private const float FＣＹＨサイズ = 30f;			// キャラ当たり判定サイズ（Y方向）

        /// <summary>
        /// DrawActScreen draws slots 5 down to 1; on the title screen only slots 0 and 1 are used.
        /// </summary>
        private const int I残像数 = 6;					// 走行時の残像の数

        /// <summary>
        /// Fixed pool size for sn雪; once all 128 slots are active SnowMove spawns nothing until one
        /// lands.
        /// </summary>
        private const int I雪上限 = 128;				// 雪出現数制限
        private const float F雪重力加速度 = 0.02f;		// 雪の落下加速度

        /// <summary>
        /// i難易度 wraps within 0 to 2 on the title screen and indexes S難易度名.
        /// </summary>
        private const int I難易度数 = 3;				// 難易度制限値（定数）

        /// <summary>
        /// NumDraw always draws exactly this many digits, padding with leading zeros, so a score of
        /// 420 shows as 000420.
        /// </summary>
        private const int Iスコア桁数 = 6;				// 表示スコア桁数
        private const int I時間桁数 = 3;				// 表示時間桁数
        private const int I個数桁数 = 2;			// ジェム個数桁数

        /// <summary>
        /// Frame thresholds for the end screens: the game-over menu appears at 60, and the clear
        /// screen reveals its rows at 60, 120, 180 and 240 and the key prompt at 360.
        /// </summary>
        private const int I最大オーバーカウンタ = 60;
        private const int I最大クリアカウンタ = 360;

        private const int Iテキストバッファ幅 = 30;		// テキストバッファ幅
        /// <summary>
        /// Kaigyou scrolls the buffer up one line when the draw cursor would pass this row count.
        /// </summary>
        private const int Iテキストバッファ高 = 5;		// テキストバッファ高

        private const int I文字表示時間 = 3;			// メッセージの文字を順次表示する時間
        /// <summary>
        /// The ▼ prompt toggles when i点滅カウンタ exceeds 10; the counter is then reset to 0 and
        /// incremented to 1, so a toggle happens every 11 frames.
        /// </summary>
        private const int I点滅時間 = 10;				// カーソルの点滅時間

        /// <summary>
        /// Also the bottom Y of the speed-gauge boxes.
        /// </summary>
        private const int Iフォントサイズ = 16; 		// フォント描写サイズ
        /// <summary>
        /// Each digit is a 10 × 15 cell cut from number.png, with digit d starting at x = d * 10.
        /// </summary>
        private const int I数値画像幅 = 10; 			// 数値画像の幅
        private const int I数値画像高 = 15; 			// 数値画像の高さ

        // ゲーム状態
        private const int I状態＿イベント = 1;
        /// <summary>
        /// Values stored in iゲーム状態; DrawActScreen chooses its overlay by them, and ActInit always
        /// starts a round in the event state.
        /// </summary>
        private const int I状態＿プレイ = 2;
        private const int I状態＿ポーズ = 3;
        private const int I状態＿ゲームクリア = 4;
        private const int I状態＿ゲームオーバー = 9;

        // 入力関連
        private const int I入力時間 = 10;				// キーを入力している間、次のキー反応までの時間

        // その他
        private const float F１フレーム時間 = 16.666666f;	// １フレームの表示に必要な時間

        // パス
        private const string S画像フォルダ = @"graphic/";
        /// <summary>
        /// Relative paths, resolved against the process's current directory.
        /// </summary>
        private const string S音フォルダ = @"sound/";
        private const string Sデータフォルダ = @"data/";

        private const bool Bデバッグモード = false;

        //---変数定義---//
        // 各種グラフィックハンドル
        private static int[] i汎用ＧＨ = new int[10];          		// 汎用　表示グラフィック(背景,タイトル,ウィンドウ,焚き火１,焚き火２,リザルト)
        /// <summary>
        /// Indexed directly by map value (0 sky, 1 ice, 2 sea, 3 to 5 the three gem sizes), so
        /// DrawActScreen passes iマップデータ[i, j] straight in.
        /// </summary>
        private static int[] iブロックＧＨ = new int[10];      	// 地形ブロックグラフィック(空,氷,海,ジェムＳＭＬ)
        /// <summary>
        /// Row 0 is the player and row 1 the afterimage set; frames 0 stand, 1 and 2 run, 3 jump, 4
        /// fall, 5 lying down, and for the player only 6 frozen and 7 warming.
        /// </summary>
        private static int[,] iプレイヤーＧＨ = new int[2, 10];	// プレイヤー[キャラ][絵柄(10)]
        private static int i数字一括ＧＨ = 0;             		// 数字　一括読込グラフィック
        /// <summary>
        /// i数字ＧＨ[d] holds the cell for digit d, so NumDraw indexes it by the digit value itself.
        /// </summary>
        private static int[] i数字ＧＨ = new int[10];     	    // 数字　１文字　分割グラフィック

        // 各種サウンドハンドル
        private static int[] iＢＧＭＳＨ = new int[2]; 				// ＢＧＭ
        /// <summary>
        /// As loaded: 0 cursor move, 1 confirm, 2 head bump, 3 and 4 small and medium gem pickup, 5
        /// large gem fanfare, 6 frozen, 7 and 8 collapse.
        /// </summary>
        private static int[] iＳＥＳＨ = new int[10];   				// ＳＥ（選択,決定,衝突,回収Ｓ,回収Ｍ,回収Ｌ,凍結,崩壊,崩壊２）

        // プレイヤー座標変数
        private static float fＰＸ = 0f;	//　プレイヤーＸ座標
        private static float fＰＹ = 0f;	//　プレイヤーＹ座標
        private static float fＰ前Ｘ = 0f;	//　プレイヤー前回Ｘ座標
        /// <summary>
        /// Signed; DrawActScreen uses its absolute value for the gauge and the afterimages, and the
        /// title screen uses it as the ghosts' scroll step.
        /// </summary>
        private static float fＰ速度 = 0f;	//　プレイヤー速度
        /// <summary>
        /// Starts at 6 in ActInit, rises 0.1 per small gem and 0.2 per medium gem, and is clamped
        /// to F最高速度.
        /// </summary>
        private static float fＰ最高速度 = 0f;	//　プレイヤー最高速度
        private static float fＰ落下速度 = 0f;	//　プレイヤー落下速度

        // プレイヤー状態関連
        private static int iＰ向き = 0;	//　プレイヤー向き
        /// <summary>
        /// CharMove sets it to 1 when neither bottom corner is over ice, and DrawChara then shows
        /// frame 3 + i下降フラグ.
        /// </summary>
        private static int iＰ跳フラグ = 0;	//　プレイヤー跳フラグ
        private static int iＰ下降フラグ = 0;	//　プレイヤー下降フラグ
        private static int iＰ走フラグ = 0;	//　プレイヤー走フラグ
        /// <summary>
        /// On the title screen it cycles 0 to 19; dividing by 10 alternates run frames 1 and 2
        /// every 10 frames.
        /// </summary>
        private static int iＰ走カウンタ = 0;	//　プレイヤー走カウンタ

        // 画面関連
        private static float fスクロールＸ = 0f;	// スクロール値Ｘ
        /// <summary>
        /// Added to the X of every map object drawn; DrawActScreen starts at chip column -fマップ基準Ｘ /
        /// 32, so -640 starts the view at column 20.
        /// </summary>
        private static float fマップ基準Ｘ = 0f;	// マップを表示する基準座標Ｘ

        // 残像関連
        private struct MIRAGE
        {
            public float posX;		//　残像Ｘ座標
            public float posY;		//　残像Ｙ座標
            public int i向き;    //　残像　向き
            public int i跳フラグ;//　残像　跳フラグ
            public int i下降フラグ;//　残像　下降フラグ
            public int i走フラグ;//　残像　走フラグ
            public int i走カウンタ;//　残像　走カウンタ
        }
        /// <summary>
        /// Each slot is a snapshot of the player's drawable state; ActInit fills all of them with
        /// the starting pose so no ghost shows elsewhere when a round begins.
        /// </summary>
        private static MIRAGE[] mr残像 = new MIRAGE[I残像数];

        // フィールドジェム回収関連
        private static int i往復フラグ = 0;	//　往復フラグ
        private static int i取得ジェムＳ数 = 0;	//　取得したジェムＳの数
        private static int i取得ジェムＭ数 = 0;	//　取得したジェムＭの数
        private static int iジェムＳスコア = 0;	//　取得ジェムＳ数に応じて算出される点数
        private static int iジェムＭスコア = 0;	//　取得ジェムＭ数に応じて算出される点数
        private static int i時間スコア = 0;	//　クリア時の時間に応じて算出される点数

        // フィールドブロック崩壊関連
        private static int i崩壊開始時間 = 0;	//　ブロックが崩壊を始めるまでにかかる時間
        private static int i崩壊時間 = 0;	//　ブロックが崩壊を始めてから完全に崩壊するまでにかかる時間
        private static int i崩壊上昇時間 = 0;	//　崩壊中のブロックが上昇する時間
        private static int i崩壊開始カウンタ = 0;  //　経過時間

        /// <summary>
        /// GetSoundGem zeroes these together with the start counter when the large gem is taken, so
        /// collapse timing counts from that pickup.
        /// </summary>
        private static int i崩壊カウンタ = 0;	//　崩壊してから消えるまでの経過時間
        private static int i崩壊上昇カウンタ = 0;	//　崩壊中のブロックが上昇している時間
        private static int i崩壊数 = 0;	//　崩壊中のブロックの数

        // イベント関連
        private static int iイベント番号 = 0;	        //　実行するイベントを指定する
        private static bool bイベント終了フラグ = false;	//　このイベントが終了しようとしているかどうかのフラグ
        /// <summary>
        /// Cleared and refilled by each EventInit call with the lines of the current event.
        /// </summary>
        private static ArrayList as文章 = new ArrayList();	//　表示するメッセージが入る
        /// <summary>
        /// Five visible message rows; Kaigyou shifts them up when the cursor passes the last.
        /// </summary>
        private static string[] sテキストバッファ = new string[Iテキストバッファ高];	//　表示時に使用するバッファ
        /// <summary>
        /// While true, DrawActScreen blinks ▼ at the draw cursor.
        /// </summary>
        private static bool bキーウェイトフラグ = false;	//　改行記号で待機しているかのフラグ
        private static int i文字表示カウンタ = 0;	//　文字を１文字ずつ表示するためのカウンタ
        private static int i点滅カウンタ = 0;	//　リターンキーの点滅時間
        private static bool b点滅スイッチ = false;//　リターンキーの点滅スイッチ
        /// <summary>
        /// Character column and row inside sテキストバッファ; the ▼ prompt is drawn at pixel 139 + X * 17,
        /// 71 + Y * 17.
        /// </summary>
        private static int i描画カーソルＸ = 0;   //　表示現在位置
        private static int i描画カーソルＹ = 0;	//　表示現在行
        private static int i参照行位置 = 0;	//　今どの行まで表示したか
        private static int i参照文字位置 = 0;  //　今どの文字位置まで表示したか

        // 雪関連
        private struct SNOW
        {
            /// <summary>
            /// 1 marks an active slot; SnowMove and DrawSnow both stop scanning once they have met
            /// i雪数 active slots, so this flag and i雪数 must stay in step.
            /// </summary>
            public int i使用中フラグ;//　雪を１個使用中かどうかのフラグ
            public float posX;			//　雪ＸＹ座標　地面に着けば消える
            public float posY;
            public float velocityX;		//　雪ＸＹ速度
            public float velocityY;
        }
        private static SNOW[] sn雪 = new SNOW[I雪上限];
        /// <summary>
        /// SnowMove spawns when i雪カウンタ exceeds this value, so once every value + 1 frames: 11 on
        /// easy, 6 on normal, 3 on hard and 21 on the title screen.
        /// </summary>
        private static int i雪出現頻度 = 0;	//　雪出現を判定する頻度　値が小さいほど出現確率が高い（10:5:2）
        /// <summary>
        /// Flakes spawned per spawn tick; every setting in this code uses 1.
        /// </summary>
        private static int i雪同時出現数 = 0;	//　同じ瞬間に雪が降る数

        private static int i雪数 = 0;	//　雪　現在の数
        private static int i雪カウンタ = 0;	//　雪　、ゲームフレームのカウント

        /// <summary>
        /// DrawActScreen picks the campfire image by range of this counter; ActInit resets it to 0.
        /// </summary>
        private static int i焚き火カウンタ = 0;	//　焚き火アニメーション周期

        // スコア・時間・難易度・リトライ関連
        private static int iスコア = 0;	//　スコア
        private static int iハイスコア = 0;	//　ハイスコア
        /// <summary>
        /// Shown as i制限時間 - i時間, so with a limit of 300 and 45 elapsed the display reads 255.
        /// </summary>
        private static int i時間 = 0;	//　時間
        private static int i時間カウンタ = 0;	//　時間カウンタ（参照とカウンター処理を同一値にするとフレームが同一タイミングで増えてしまうので、別に用意）
        /// <summary>
        /// 300, 180 or 60 depending on difficulty.
        /// </summary>
        private static int i制限時間 = 0;	//　ゲームクリア制限時間表示用
        private static string[] S難易度名 = { "ＥＡＳＹ", "ＮＯＭＡＬ", "ＨＡＲＤ" };
        /// <summary>
        /// Kept across rounds: Main sets it once, TitleMain changes it with left and right, ActInit
        /// reads it.
        /// </summary>
        private static int i難易度 = 0;	// 0:ＥＡＳＹ 1:ＮＯＭＡＬ 2:ＨＡＲＤ
        /// <summary>
        /// TitleInit clears it; when set, ActInit starts the player at X 80 facing -1 instead of X
        /// 128 facing 1, and EventInit loads the shorter retry script for event 0.
        /// </summary>
        private static bool bリトライフラグ = false;	//　リトライ用フラグ　タイトルから？ゲームオーバーから？

        // ゲーム状態
        private static int iゲーム状態 = 0;	//　ゲームの状態
        /// <summary>
        /// Held buttons this frame, as returned by GetJoypadInputState.
        /// </summary>
        private static int i入力 = 0;	//　キー入力
        /// <summary>
        /// Only buttons that went from up to down this frame, so menus step once per press.
        /// </summary>
        private static int iエッジ入力 = 0;//　キー入力の立ち上がり
        /// <summary>
        /// DrawChara reads 1 as frozen and 2 as hungry.
        /// </summary>
        private static int iゲームオーバータイプ = 0;	//　ゲームオーバーの種類

        // オーバー画面　クリア画面表示時のカウンタ
        private static int iオーバーカウンタ = 0;
        private static int iクリアカウンタ = 0;

        // 共通処理で使用するカーソル位置関連
        private static int iカーソル位置 = 0;
        /// <summary>
        /// CursorMove wraps iカーソル位置 within 0 to this value; each menu sets it first, as TitleMain
        /// does with 1 for two items.
        /// </summary>
        private static int i最大カーソル位置 = 0;

        // ＦＰＳ関連
        private static int iＦＰＳ = 0;
        /// <summary>
        /// Incremented once per drawn frame by the running loop; FrameStart copies it to iＦＰＳ and
        /// resets it once each 1000 ms window ends.
        /// </summary>
        private static int iＦＰＳカウンタ = 0;	//　１秒間に増えるフレームの数
        private static int iＦＰＳ計測時刻 = 0;	//　計測開始時刻
        /// <summary>
        /// Millisecond time at which the current frame started, from GetNowCount.
        /// </summary>
        private static int i現在時刻 = 0;	//　１ループの時刻

        // マップデータ格納用配列
        private static int[,] iマップデータ = new int[Iマップ高, Iマップ幅];

        /// <summary>
        /// アプリケーション起動
        /// </summary>
        static void Main(string[] args)
        {
            // Set when ActInit or ActMain returns -1 so the outer title loop ends instead of
            // starting over.
            bool autoini = false;
            int result = 0;
            int select = 0;

            // ここから、Windows描画サーフェスの制御

            // ウィンドウのタイトルを変更ここから
            DxLibDLL.DX.SetMainWindowText("何も考えずに走れ！");
            // ウィンドウのタイトルを変更ここまで

            // 画面モードを変更
            DxLibDLL.DX.ChangeWindowMode(1);

            // 画面幅、画面高さ、画面ビットで描画する画面を作成
            DxLibDLL.DX.SetGraphMode(800, 350, 16);

            // DXライブラリの初期化
            if (DxLibDLL.DX.DxLib_Init() == -1)
            {
                // エラーなら直ちに終了
                return;
            }

            // ダブルバッファモードにする
            DxLibDLL.DX.SetDrawScreen(DxLibDLL.DX.DX_SCREEN_BACK);

            // Vsyncを待たない設定
            DxLibDLL.DX.SetWaitVSyncFlag(0);

            // ここから、DXライブラリの描画処理
            // ここから初期設定
            DxLibDLL.DX.ChangeFont("ＭＳ ゴシック");		// 文字フォントをMS ゴシック、
            DxLibDLL.DX.SetFontSize(Iフォントサイズ);			// サイズ16に変更

            // ゲームデータロード
            if (GameLoad() == -1)
            {
                // ロード処理失敗で終了
                DxLibDLL.DX.DxLib_End();
                // The DX library was already initialised, so it is shut down before leaving.
                return;
            }

            // 初期設定の場合のみ行う
            i難易度 = 0;
            iハイスコア = 0;

            // Each pass shows the loading screen and the title; TitleMain returns 0 to start play,
            // while 1 (the exit item) or -1 (window closed or Escape) ends the program.
            do
            {// ゲームループ
                // NowLoading
                NowLoading();

                //---タイトル画面---
                TitleInit();

                // ゲームタイトルメイン処理
                select = TitleMain();

                if (select != 0)
                {// 終了
                    break;
                }

                // Rounds repeat without passing through the title: ActInit reloads map.dat each
                // time, so gems removed from iマップデータ reappear.
                while (true)
                {// ゲームスタート
                    // マップデータ読み込み、初期化処理
                    if (ActInit() == -1)
                    {
                        // Without this flag the outer loop would show the title again after a
                        // failed map load.
                        autoini = true; // 初期化処理が失敗した場合ゲームデータロードをループしないように
                        break;
                    }

                    // アクションゲームメイン処理
                    result = ActMain();
                    if (result == -1)
                    {// 強制終了
                        autoini = true;
                        break;
                    }
                    // Result 1 goes back to the title; any value other than -1 and 1 falls through
                    // and starts another round.
                    if (result == 1)
                    {// タイトルに戻る
                        break;
                    }
                    // それ以外はもう一度
                }
            } while (!autoini);

            // DXライブラリ使用の終了処理
            DxLibDLL.DX.DxLib_End();
        }

        /// <summary>
        /// ゲームデータ読み込み
        /// </summary>
        private static int GameLoad()
        {
            // NowLoading
            NowLoading();

            // 汎用グラフィックロード
            i汎用ＧＨ[0] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "top.png");
            i汎用ＧＨ[1] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "title.png");
            i汎用ＧＨ[2] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "window.png");
            i汎用ＧＨ[3] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "fire1.png");
            i汎用ＧＨ[4] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "fire2.png");
            i汎用ＧＨ[5] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "result.png");

            // ブロックグラフィックロード
            iブロックＧＨ[0] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "sky.png");		// 空
            iブロックＧＨ[1] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "ice.png");		// 氷
            iブロックＧＨ[2] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "sea.png");		// 海
            iブロックＧＨ[3] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "SoundGem_S.png");// ＳＭＬ
            iブロックＧＨ[4] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "SoundGem_M.png");// ＭＩＤ
            iブロックＧＨ[5] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "SoundGem_L.png");// ＬＧＥ

            // プレイヤーグラフィックロード
            for (int i = 0; i <= 1; ++i)
            {
                // File names join the pose and 1 or 2 for the character set, so i = 1 and pose
                // run1 give player_run12.png for slot [1, 1].
                iプレイヤーＧＨ[i, 0] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "player_" + "stay" + (i + 1).ToString() + ".png");
                iプレイヤーＧＨ[i, 1] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "player_" + "run1" + (i + 1).ToString() + ".png");
                iプレイヤーＧＨ[i, 2] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "player_" + "run2" + (i + 1).ToString() + ".png");
                iプレイヤーＧＨ[i, 3] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "player_" + "jump" + (i + 1).ToString() + ".png");
                iプレイヤーＧＨ[i, 4] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "player_" + "fall" + (i + 1).ToString() + ".png");
                iプレイヤーＧＨ[i, 5] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "player_" + "liedown" + (i + 1).ToString() + ".png");
            }
            // 主人公固有のアニメーショングラフィック
            iプレイヤーＧＨ[0, 6] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "player_" + "frozen.png");
            iプレイヤーＧＨ[0, 7] = DxLibDLL.DX.LoadGraph(S画像フォルダ + "player_" + "warm.png");

            // 数値グラフィック
            i数字一括ＧＨ = DxLibDLL.DX.LoadGraph(S画像フォルダ + "number.png");
            // Digit d is cut from x = d * 10, so number.png must hold 0 to 9 left to right in
            // 10-pixel cells.
            for (int i = 0; i <= 9; ++i)
            {
                // i数字一括ＧＨからi番目の数値グラフィックを抽出してi数字ＧＨに格納する（抽出開始X＝i*数値画像の幅,Y＝0、抽出サイズX＝I数値画像幅,Y＝I数値画像高）
                i数字ＧＨ[i] = DxLibDLL.DX.DerivationGraph(i * I数値画像幅, 0, I数値画像幅, I数値画像高, i数字一括ＧＨ);
            }

            // サウンドファイルロード
            // BGM
            iＢＧＭＳＨ[0] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "dash_stage.ogg");
            // SE
            iＳＥＳＨ[0] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "select.wav");  //カーソル移動
            iＳＥＳＨ[1] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "decide.wav");  //決定
            iＳＥＳＨ[2] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "gon.wav");     //頭をぶつける
            iＳＥＳＨ[3] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "gemget.wav"); //回収1
            iＳＥＳＨ[4] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "gemget2.wav");//回収2
            iＳＥＳＨ[5] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "fanfare.wav");//ジェム確定
            iＳＥＳＨ[6] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "frozen.wav");
            iＳＥＳＨ[7] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "houkai.wav");
            iＳＥＳＨ[8] = DxLibDLL.DX.LoadSoundMem(S音フォルダ + "houkai2.wav");

            // ロード成功
            return 0;
        }

        /// <summary>
        /// ＮＯＷＬＯＡＤＩＮＧ画面表示
        /// </summary>
        private static void NowLoading()
        {
            // 初期化
            DxLibDLL.DX.ClearDrawScreen();
            DxLibDLL.DX.DrawString(500, I画面高, "ＮＯＷ　ＬＯＡＤＩＮＧ．．．", DxLibDLL.DX.GetColor(255, 255, 255));
            DxLibDLL.DX.ScreenFlip();
            // Holds the loading screen for a full second on each call, so every return to the
            // title costs at least that long.
            DxLibDLL.DX.WaitTimer(1000);
        }

        /// <summary>
        /// タイトル画面初期化処理
        /// </summary>
        private static void TitleInit()
        {
            // 残像
            fＰ速度 = 3f;
            // The title uses only ghost slots 0 and 1, spaced half of 800 apart at x 0 and 400,
            // and moves them 3 pixels per frame through fＰ速度.
            for (int i = 0; i < 2; ++i)
            {
                mr残像[i].posX = i * 800 / 2;
                mr残像[i].posY = 254f;
            }
            // 雪
            for (int i = 0; i < I雪上限; ++i)
            {
                // Every flake is cleared so the count-based early exits in SnowMove and DrawSnow
                // match i雪数 = 0.
                sn雪[i].i使用中フラグ = 0;
                sn雪[i].posX = 0;
                sn雪[i].posY = 0;
                sn雪[i].velocityX = 0;
                sn雪[i].velocityY = 0;
            }
            i雪数 = 0;
            i雪カウンタ = 0;
            // On the title screen a flake appears once every 21 frames.
            i雪出現頻度 = 20;
            i雪同時出現数 = 1;
            // リトライフラグ
            bリトライフラグ = false;
        }

        /// <summary>
        /// フレームの始め　ＦＰＳの調整・計測とキー入力の読み取り
        /// </summary>
        private static void FrameStart()
        {
            // 前フレームの時刻からＦＰＳの調整
            while (DxLibDLL.DX.GetNowCount() - i現在時刻 < F１フレーム時間)
            {
                // Spins until 16.67 ms have passed since the previous frame start; GetNowCount
                // returns whole milliseconds, so the loop leaves at 17 ms, a little under 60
                // frames per second.
                ;
            }
            // Taken after the wait so the next frame is measured from the start of this one.
            i現在時刻 = DxLibDLL.DX.GetNowCount();

            // 初めに現在時刻をＦＰＳ計測時刻と比較する
            if (i現在時刻 - iＦＰＳ計測時刻 >= 1000)
            {
                // ＦＰＳが設定されたら、１秒間に増えたフレーム数を記録し、ＦＰＳカウンタをリセット
                iＦＰＳ = iＦＰＳカウンタ;
                iＦＰＳカウンタ = 0;
                iＦＰＳ計測時刻 = i現在時刻;
            }

            // ＺキーまたはＲＥＴＵＲＮキーが押されたかの判定(入力クリア時間は考慮せず)
            int i今回入力 = DxLibDLL.DX.GetJoypadInputState(DxLibDLL.DX.DX_INPUT_KEY_PAD1);
            // Keeps only bits that are down now but were up last frame: previous 0101 and current
            // 0110 give 0010.
            iエッジ入力 = (i今回入力 & ~i入力);
            i入力 = i今回入力;
        }

        /// <summary>
        /// 共通処理　↑↓でカーソル移動
        /// </summary>
        private static void CursorMove()
        {
            // Uses edge bits so a held direction moves one step; down past the last item goes to 0
            // and up from 0 goes to the last.
            if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_DOWN) != 0)
            {
                // カーソルを一つ下に
                iカーソル位置++;
                if (iカーソル位置 > i最大カーソル位置)
                {
                    iカーソル位置 = 0;
                }
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[0], DxLibDLL.DX.DX_PLAYTYPE_BACK);
            }
            if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_UP) != 0)
            {
                // カーソルを一つ上に
                iカーソル位置--;
                if (iカーソル位置 < 0)
                {
                    iカーソル位置 = i最大カーソル位置;
                }
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[0], DxLibDLL.DX.DX_PLAYTYPE_BACK);
            }
        }

        /// <summary>
        /// タイトルメイン処理
        /// </summary>
        private static int TitleMain()
        {
            // メインループ
            i最大カーソル位置 = 1;
            // The title menu has two items, 0 start and 1 exit, and always opens on start.
            iカーソル位置 = 0;

            // メインループ
            i現在時刻 = DxLibDLL.DX.GetNowCount();
            // The loop ends with -1 when ProcessMessage reports the window closing or while Escape
            // is held.
            while (DxLibDLL.DX.ProcessMessage() == 0
                && DxLibDLL.DX.CheckHitKey(DxLibDLL.DX.KEY_INPUT_ESCAPE) == 0)
            {
                // フレームの待ち合わせとキー入力
                FrameStart();

                // カーソル移動
                CursorMove();
                // Left and right change difficulty with wraparound: left at 0 gives 2 and right at
                // 2 gives 0.
                if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_LEFT) != 0)
                {
                    // 難易度を一つ下げる
                    i難易度--;
                    if (i難易度 < 0)
                    {
                        i難易度 = I難易度数 - 1;
                    }
                    DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[0], DxLibDLL.DX.DX_PLAYTYPE_BACK);
                }
                if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_RIGHT) != 0)
                {
                    // 難易度を一つ上げる
                    i難易度++;
                    if (i難易度 > I難易度数 - 1)
                    {
                        i難易度 = 0;
                    }
                    DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[0], DxLibDLL.DX.DX_PLAYTYPE_BACK);
                }
                // Tests held bits rather than edge bits, so the selection is returned on the first
                // frame the A button reads as down.
                if ((i入力 & DxLibDLL.DX.PAD_INPUT_A) != 0)
                {// 選択した項目を返す
                    DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[1], DxLibDLL.DX.DX_PLAYTYPE_BACK);
                    return iカーソル位置;
                }

                // 残像のアニメーション
                for (int i = 0; i < 2; ++i)
                {
                    // Ghosts drift right and jump back to x 0 once past 800.
                    mr残像[i].posX += fＰ速度;
                    if (mr残像[i].posX > 800)
                    {
                        mr残像[i].posX = 0;
                    }
                }
                // Wraps at 20 so that counter / 10 stays 0 or 1 and picks run frame 1 or 2.
                ++iＰ走カウンタ;
                if (iＰ走カウンタ >= 20)
                {
                    iＰ走カウンタ = 0;
                }

                // 雪をアニメーション
                SnowMove();

                // 描画
                DrawTitleScreen();
                iＦＰＳカウンタ++;
            }

            // 終了処理
            return -1;
        }

        /// <summary>
        /// タイトルの描画
        /// </summary>
        private static void DrawTitleScreen()
        {
            // 各変数
            int iチップ番号 = 0;

            // 初期化
            DxLibDLL.DX.ClearDrawScreen();

            // タイトル描画
            DxLibDLL.DX.DrawGraph(100, 20, i汎用ＧＨ[1], 0);

            // キャラクター描画
            for (int i = 0; i < 2; ++i)
            {
                // キャラチップ種別の判定
                if (mr残像[i].posX < 400)
                {
                    // On the left half a character runs using frame 1 or 2 chosen from the shared
                    // counter.
                    iチップ番号 = 1 + iＰ走カウンタ / 10;
                }
                else
                {
                    iチップ番号 = 5;    //　右半分では寝転ぶ
                }
                // Both title characters are drawn mirrored through DrawTurnGraph.
                DxLibDLL.DX.DrawTurnGraph((int)mr残像[i].posX, (int)mr残像[i].posY, iプレイヤーＧＨ[i, iチップ番号], 1);
            }

            // 雪
            DrawSnow();

            // 地面描画
            for (int i = 0; i < I表示マップ幅; ++i)
            {
                // A single row of 25 ice chips at y 316 forms the title ground.
                DxLibDLL.DX.DrawGraph(i * Iチップサイズ, 316, iブロックＧＨ[1], 1);
            }

            // 各種メッセージ描画
            DxLibDLL.DX.DrawString(320, 170, "難易度：" + S難易度名[i難易度], DxLibDLL.DX.GetColor(255, 255, 255));
            // Rows sit 30 pixels apart, matching the cursor's 210 + 30 * iカーソル位置.
            DxLibDLL.DX.DrawString(320, 210, "ゲームスタート", DxLibDLL.DX.GetColor(255, 255, 255));
            DxLibDLL.DX.DrawString(320, 240, "終了", DxLibDLL.DX.GetColor(255, 255, 255));

            // カーソルの描画
            DxLibDLL.DX.DrawString(290, 210 + 30 * iカーソル位置, "⇒", DxLibDLL.DX.GetColor(255, 255, 255));

            // バッファフリップ
            DxLibDLL.DX.ScreenFlip();
        }

        /// <summary>
        /// ゲームデータ初期化
        /// </summary>
        private static int ActInit()
        {
            int i;

            // マップデータ読み込み
            if (ReadMapData() == -1)
            {
                // A failed map read aborts the round; Main then ends the program.
                return -1;
            }

            // プレイヤー初期化
            if (!bリトライフラグ)
            {
                // A first attempt starts at X 128 facing 1; a retry starts at X 80 facing -1.
                fＰＸ = 128;
                fＰＹ = 225;
                iＰ向き = 1;
            }
            else
            {
                fＰＸ = 80;
                fＰＹ = 225;
                iＰ向き = -1;
            }
            // fＰ前Ｘ starts equal to fＰＸ so the first frame sees no earlier movement.
            fＰ前Ｘ = fＰＸ;
            fＰ速度 = 0;
            // Max speed drops back to 6 each round, so gem bonuses from a previous attempt do not
            // carry over.
            fＰ最高速度 = 6;
            fＰ落下速度 = 0;
            iＰ跳フラグ = 0;
            iＰ下降フラグ = 0;
            iＰ走フラグ = 0;
            iＰ走カウンタ = 0;
            fスクロールＸ = 0;
            fマップ基準Ｘ = 0;

            // All ghost slots take the starting pose so none is drawn at a stale position.
            for (i = 0; i < I残像数; ++i)
            {
                mr残像[i].posX = fＰＸ;
                mr残像[i].posY = fＰＹ;
                mr残像[i].i向き = iＰ向き;
                mr残像[i].i跳フラグ = iＰ跳フラグ;
                mr残像[i].i下降フラグ = iＰ下降フラグ;
                mr残像[i].i走フラグ = iＰ走フラグ;
                mr残像[i].i走カウンタ = iＰ走カウンタ;
            }

            // 雪
            for (i = 0; i < I雪上限; ++i)
            {
                // Snow is cleared the same way as on the title so the active count restarts at 0.
                sn雪[i].i使用中フラグ = 0;
                sn雪[i].posX = 0;
                sn雪[i].posY = 0;
                sn雪[i].velocityX = 0;
                sn雪[i].velocityY = 0;
            }
            i雪数 = 0;
            i雪カウンタ = 0;

            i取得ジェムＳ数 = 0;
            i取得ジェムＭ数 = 0;

            iジェムＳスコア = 0;
            iジェムＭスコア = 0;
            i時間スコア = 0;

            i往復フラグ = 0;

            // Collapse counters start at 0; GetSoundGem resets them again when the large gem is
            // taken.
            i崩壊開始カウンタ = 0;
            i崩壊カウンタ = 0;
            i崩壊上昇カウンタ = 0;
            i崩壊数 = 0;

            i焚き火カウンタ = 0;

            i時間 = 0;
            i時間カウンタ = 0;

            // イベント初期化
            iイベント番号 = 0;
            // iイベント番号 must be 0 before EventInit so the start or retry script is queued.
            EventInit();

            // アクションゲーム状態初期化
            iゲーム状態 = I状態＿イベント;

            // スコア初期化
            iスコア = 0;

            // 難易度
            if (i難易度 == 0)
            {
                // Easy: a flake every 11 frames, collapse values 60, 20 and 30, and a 300 time
                // limit.
                i雪出現頻度 = 10;
                i雪同時出現数 = 1;
                i崩壊開始時間 = 60;
                i崩壊時間 = 20;
                i崩壊上昇時間 = 30;
                i制限時間 = 300;
            }
            else if (i難易度 == 1)
            {
                // Normal: a flake every 6 frames and a 180 time limit.
                i雪出現頻度 = 5;
                i雪同時出現数 = 1;
                i崩壊開始時間 = 30;
                i崩壊時間 = 10;
                i崩壊上昇時間 = 15;
                i制限時間 = 180;
            }
            else
            {
                // Hard: a flake every 3 frames and a 60 time limit.
                i雪出現頻度 = 2;
                i雪同時出現数 = 1;
                i崩壊開始時間 = 10;
                i崩壊時間 = 5;
                i崩壊上昇時間 = 20;
                i制限時間 = 60;
            }

            // 正常終了
            return 0;

        }

        /// <summary>
        /// イベント終了時の初期化処理
        /// </summary>
        private static void EventInit()
        {
            // Resets the typewriter state so the next event starts at the top-left of an empty
            // window.
            bイベント終了フラグ = false;

            bキーウェイトフラグ = false;

            i描画カーソルＸ = 0;
            i描画カーソルＹ = 0;

            i参照行位置 = 0;
            i参照文字位置 = 0;

            i文字表示カウンタ = 0;

            // The previous script is dropped before the new lines for iイベント番号 are added.
            as文章.Clear();

            // イベント番号に応じた文章を入れる
            // ジェム探し開始
            if (iイベント番号 == 0)
            {
                // Event 0 has a first-attempt script and a shorter retry script, chosen by
                // bリトライフラグ.
                if (!bリトライフラグ)
                {
                    as文章.Add("伝説のサウンドジェムを求めて、はるばるここ氷湖までやって来ました。B");
                    as文章.Add("@うーん、ブルブル。B");
                    as文章.Add("やっぱり、この地方はとても寒いですね。B");
                    as文章.Add("@頑張って早くサウンドジェムを見つけて、あったかいカレーを食べたいです……BE");
                }
                else
                {
                    as文章.Add("ふぅーっ、生き返ります～。B");
                    as文章.Add("@ぽかぽか、ぬくぬくです。B");
                    as文章.Add("@気を取り直して、もう一回頑張ります！BE");
                }
            }
            // ジェム回収成功
            else if (iイベント番号 == 1)
            {
                as文章.Add("やった～、ついに伝説のサウンドジェムを手に入れました！B");
                as文章.Add("Cん……！？B 何だか周りの様子がおかしい気がしますけど、私の気のせいでしょうか？B");
                as文章.Add("@ちょっと、急いで帰った方が良さそうです……BE");
            }
            // 帰還完了
            else if (iイベント番号 == 2)
            {
                as文章.Add("ハァ……、ハァ……、ハァ……、ハァ……B");
                as文章.Add("@うわ～、びっくりしましたね。B");
                as文章.Add("C……うふふB");
                as文章.Add("@伝説のサウンドジェムを手に入れる事ができて、とっても嬉しいです。B");
                as文章.Add("@ありがとうございます。BE");
            }
            // 凍結
            else if (iイベント番号 == 11)
            {
                as文章.Add("ひゃあぁっ！！B");
                as文章.Add("@凍ってしまいました……B");
                as文章.Add("@焚き火の所まで連れて帰って下さい。お願いします。BE");
            }
            // 空腹
            else if (iイベント番号 == 12)
            {
                as文章.Add("うーん、もう動けません……B");
                as文章.Add("@お腹が減って動けません……B");
                as文章.Add("@カレーが食べたいです。お願いします。BE");
            }

            // 文章バッファ初期化
            for (int i = 0; i < Iテキストバッファ高; ++i)
            {
                // An iイベント番号 without a branch leaves as文章 empty, but the display buffer is still
                // blanked.
                sテキストバッファ[i] = string.Empty;
            }
        }

        /// <summary>
        /// キャラ移動・当たり判定（ポインタ参照）他のキャラのステータスにも対応
        /// </summary>
        private static int CharMove(ref float rfＸ, ref float rfＹ, ref float rf速度, ref float rf落下速度, float f移動量Ｘ, float f移動量Ｙ, float fＸサイズ, float fＹサイズ, ref int ri跳フラグ)
        {
            // 各変数
            float ftmpＸ = 0;
            // Stands in for the axis a probe is not testing; it stays 0 throughout, so each
            // MapHitCheck call moves along one axis only.
            float fＸサイズＨ = 0;
            float fＹサイズＨ = 0;
            bool b落下 = false;

            // サイズの取得
            fＸサイズＨ = fＸサイズ * 0.5f;
            // The hit box is centred on (rfＸ, rfＹ); its corners lie at ± these half sizes.
            fＹサイズＨ = fＹサイズ * 0.5f;

            // 地形判定（移動Ｙ基準判定）　判定結果 1:右 2:左 3:下 4:上
            if (MapHitCheck(rfＸ - fＸサイズＨ, rfＹ + fＹサイズＨ, ref ftmpＸ, ref f移動量Ｙ) == 3)
            {
                rf落下速度 = 0;
            }
            // Y is resolved first: the bottom corners test a downward move and the top corners an
            // upward one, and each hit shortens f移動量Ｙ by ref so later probes test the clipped
            // move.
            if (MapHitCheck(rfＸ + fＸサイズＨ, rfＹ + fＹサイズＨ, ref ftmpＸ, ref f移動量Ｙ) == 3)
            {
                rf落下速度 = 0;
            }
            if (MapHitCheck(rfＸ - fＸサイズＨ, rfＹ - fＹサイズＨ, ref ftmpＸ, ref f移動量Ｙ) == 4)
            {
                // A ceiling hit reverses the fall speed, so -5 becomes 5 and the rise turns into a
                // fall.
                rf落下速度 = rf落下速度 * -1f;
                b落下 = true;
            }
            if (MapHitCheck(rfＸ + fＸサイズＨ, rfＹ - fＹサイズＨ, ref ftmpＸ, ref f移動量Ｙ) == 4)
            {
                rf落下速度 = rf落下速度 * -1f;
                b落下 = true;
            }
            // Ｙ方向判定完了
            rfＹ = rfＹ + f移動量Ｙ;

            // 地形判定（移動Ｘ基準判定）
            if (MapHitCheck(rfＸ - fＸサイズＨ, rfＹ + fＹサイズＨ, ref f移動量Ｘ, ref ftmpＸ) == 2)
            {
                // X is resolved after the new Y is applied, probing the left and right edges at
                // the bottom, middle and top, so the 60-pixel box cannot slip past a 32-pixel chip
                // between probes.
                rf速度 = 0;
            }
            // A landing leaves the feet 1 pixel above the floor chip, so these bottom probes do
            // not catch the floor the character stands on.
            if (MapHitCheck(rfＸ + fＸサイズＨ, rfＹ + fＹサイズＨ, ref f移動量Ｘ, ref ftmpＸ) == 1)
            {
                rf速度 = 0;
            }
            if (MapHitCheck(rfＸ - fＸサイズＨ, rfＹ, ref f移動量Ｘ, ref ftmpＸ) == 2)
            {
                rf速度 = 0;
            }
            if (MapHitCheck(rfＸ + fＸサイズＨ, rfＹ, ref f移動量Ｘ, ref ftmpＸ) == 1)
            {
                rf速度 = 0;
            }
            if (MapHitCheck(rfＸ - fＸサイズＨ, rfＹ - fＹサイズＨ, ref f移動量Ｘ, ref ftmpＸ) == 2)
            {
                rf速度 = 0;
            }
            if (MapHitCheck(rfＸ + fＸサイズＨ, rfＹ - fＹサイズＨ, ref f移動量Ｘ, ref ftmpＸ) == 1)
            {
                rf速度 = 0;
            }
            // Ｘ方向判定完了
            rfＸ = rfＸ + f移動量Ｘ;

            // 空中判定（足元の両端が氷ブロックを踏んでいなければ空中）
            if (GetChipParam(rfＸ - fＸサイズＨ, rfＹ + fＹサイズＨ + 1) != 1
                && GetChipParam(rfＸ + fＸサイズＨ, rfＹ + fＹサイズＨ + 1) != 1)
            {
                // Probes 1 pixel below the feet; the character counts as airborne only when
                // neither bottom corner is over ice (value 1), so standing with one corner over
                // sea still counts as grounded.
                ri跳フラグ = 1;
            }
            else
            {
                ri跳フラグ = 0;
            }
            if (b落下)
            {// 頭をぶつけた効果音
                // The bump sound plays once per call even if both top corners hit.
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[2], DxLibDLL.DX.DX_PLAYTYPE_BACK);
            }

            // 正常終了
            return 0;
        }


        /// <summary>
        /// ヒットチェック
        /// </summary>
        private static int MapHitCheck(float X, float Y, ref float rf移動量Ｘ, ref float rf移動量Ｙ)
        {
            // 各変数
            float fＸ = X + rf移動量Ｘ;
            // Tests the destination point, the probe position plus the proposed move.
            float fＹ = Y + rf移動量Ｙ;
            float left, right, upper, lower;

            // 氷ブロックなら判定
            if (GetChipParam(fＸ, fＹ) == 1)
            {
                // 判定座標を含む地形データ配列要素の上下左右の座標を算出する
                left = (int)fＸ / Iチップサイズ * Iチップサイズ;
                // Truncating division snaps to the chip's edges: fＸ = 100 gives left 96 and right
                // 128.
                right = ((int)fＸ / Iチップサイズ + 1) * Iチップサイズ;
                upper = (int)fＹ / Iチップサイズ * Iチップサイズ;
                lower = ((int)fＹ / Iチップサイズ + 1) * Iチップサイズ;

                // それぞれの地形判定
                if (rf移動量Ｙ > 0)
                {
                    // Moving down, the move is clipped so the probe ends 1 pixel above the chip: Y
                    // 250 with move 10 reaches 260 in the chip whose top is 256, so the move
                    // becomes 256 - 1 - 250 = 5.
                    rf移動量Ｙ = upper - 1 - Y;
                    return 3;   // 下
                }
                if (rf移動量Ｙ < 0)
                {
                    // Moving up, the probe ends 1 pixel below the chip: Y 130 with move -5 reaches
                    // 125, the chip bottom is 128, so the move becomes 128 + 1 - 130 = -1.
                    rf移動量Ｙ = lower + 1 - Y;
                    return 4;   // 上
                }
                // Y is checked before X, so callers pass 0 for the axis they are not resolving or
                // the Y branch would take the hit.
                if (rf移動量Ｘ > 0)
                {
                    rf移動量Ｘ = left - 1 - X;
                    return 1;   // 右
                }
                if (rf移動量Ｘ < 0)
                {
                    rf移動量Ｘ = right + 1 - X;
                    return 2;   // 左
                }
                return 4;
            }
            else
            { // 範囲外・ブロックがなければ判定なし
                // Points outside the map read as 0 from GetChipParam, so they never block.
                return 0;
            }
        }

        /// <summary>
        /// 引数の座標に対応する地形データを返す
        /// </summary>
        private static int GetChipParam(float fＸ, float fＹ)
        {
            // 調査するマップ内の位置を取り立てる
            int iチップＸ = (int)fＸ / Iチップサイズ;
            // Converts pixels to chip indices by truncating division, so x 0 to 31 is column 0 and
            // 32 to 63 column 1.
            int iチップＹ = (int)fＹ / Iチップサイズ;

            // 例外・地形データの取得
            if (iチップＸ < 0 || iチップＸ >= Iマップ幅 || iチップＹ < 0 || iチップＹ >= Iマップ高)
            {
                // Everything outside the 400 × 10 grid reads as 0, the same value as sky, so no
                // ground is found there.
                return 0;
            }
            else
            {
                // 配列がintなので
                return iマップデータ[iチップＹ, iチップＸ];
            }
        }

        /// <summary>
        /// ジェム回収・持ち上げ => 引数の座標から行う
        /// </summary>
        private static void GetSoundGem(float fＸ, float fＹ)
        {
            // 座標から調査するマップ内の位置を取り立てる
            int iチップＸ = (int)fＸ / Iチップサイズ;
            // Gem values 3, 4 and 5 are cleared to 0 when taken so each counts once; from the base
            // max speed of 6, 60 small or 30 medium gems reach the cap of 12.
            int iチップＹ = (int)fＹ / Iチップサイズ;

            // 例外
            if (!(iチップＸ >= 0 && iチップＸ < Iマップ幅 && iチップＹ >= 0 && iチップＹ < Iマップ高))
            {
                // Points outside the map collect nothing.
                return;
            }

            // ジェムによって挙動を分ける
            if (iマップデータ[iチップＹ, iチップＸ] == 3)
            {
                // ゲット
                iマップデータ[iチップＹ, iチップＸ] = 0;
                // 回収数加算
                i取得ジェムＳ数++;
                // 最高速度上昇
                fＰ最高速度 += 0.1f;
                // 回収効果音
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[3], DxLibDLL.DX.DX_PLAYTYPE_BACK);
            }
            else if (iマップデータ[iチップＹ, iチップＸ] == 4)
            {
                // ゲット
                iマップデータ[iチップＹ, iチップＸ] = 0;
                // 回収数加算
                i取得ジェムＭ数++;
                // 最高速度上昇
                fＰ最高速度 += 0.2f;
                // 回収効果音
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[4], DxLibDLL.DX.DX_PLAYTYPE_BACK);
            }
            else if (iマップデータ[iチップＹ, iチップＸ] == 5)
            {
                // ゲット
                iマップデータ[iチップＹ, iチップＸ] = 0;
                // 帰り道開始
                i往復フラグ = 1;
                // ブロック崩壊初期化
                i崩壊開始カウンタ = 0;
                // Collapse counters restart so collapse timing begins at this pickup.
                i崩壊カウンタ = 0;
                i崩壊上昇カウンタ = 0;
                i崩壊数 = 0;
                // Stores the column of the large gem's chip in i崩壊列.
                i崩壊列 = iチップＸ;
                // イベント
                iイベント番号 = 1;
                // Event 1 loads the script for the taken gem, and switching to the event state
                // pauses play while it shows.
                EventInit();
                // ゲーム状態
                iゲーム状態 = I状態＿イベント;
                // ＢＧＭストップ
                DxLibDLL.DX.StopSoundMem(iＢＧＭＳＨ[0]);
                // 回収効果音
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[5], DxLibDLL.DX.DX_PLAYTYPE_BACK);
            }

            // 最高速度
            if (fＰ最高速度 > F最高速度)
            {
                // The clamp runs after every call, so 11.95 + 0.1 becomes 12.
                fＰ最高速度 = F最高速度;
            }
        }

        /// <summary>
        /// 改行時の座標リセットと、最終行を超える改行をした際の上への文章送り
        /// </summary>
        private static void Kaigyou()
        {
            // 描画カーソルを次の行の先頭に移す
            i描画カーソルＹ++;
            // Moves the draw cursor to the start of the next row.
            i描画カーソルＸ = 0;

            // 最終行を超える場合の処理
            if (i描画カーソルＹ == Iテキストバッファ高)
            {
                // On overflow rows 1 to 4 move up to 0 to 3, the last row is emptied, and the
                // cursor goes back to row 4, scrolling the window by one line.
                for (int i = 1; i < Iテキストバッファ高; ++i)
                {
                    sテキストバッファ[i - 1] = sテキストバッファ[i];
                }

                // Index 4 is the last row because Iテキストバッファ高 is 5.
                sテキストバッファ[4] = string.Empty;
                i描画カーソルＹ--;
            }
        }


        /// <summary>
        /// ＧＡＭＥ画面描画
        /// </summary>
        private static void DrawActScreen()
        {
            // 各変数
            int iチップＸ = 0;
            int i色 = 0;

            // 画面初期化
            DxLibDLL.DX.ClearDrawScreen();

            // 背景描画
            DxLibDLL.DX.DrawGraph(0, 0, i汎用ＧＨ[0], 0);

            // 画面左端のマップチップ位置計算
            iチップＸ = (int)(-fマップ基準Ｘ / Iチップサイズ);

            // 画面描画
            for (int i = 0; i < Iマップ高; ++i)
            {
                // Draws from one column left of the first visible chip to one past the 25th:
                // fマップ基準Ｘ = -100 gives iチップＸ = 3 and columns 2 to 28.
                for (int j = iチップＸ - 1; j < (iチップＸ + I表示マップ幅 + 1); ++j)
                {
                    // 例外チェック
                    if (j < 0 || j > Iマップ幅 - 1)
                    {
                        // Columns beyond the map's ends are skipped.
                        continue;
                    }

                    // ジェムは背景に空も描く
                    if (iマップデータ[i, j] >= 3 && iマップデータ[i, j] <= 5)
                    {
                        // Gem chips are drawn over a sky chip as their background.
                        DxLibDLL.DX.DrawGraph(IマップベースＸ + j * Iチップサイズ + (int)fマップ基準Ｘ, IマップベースＹ + i * Iチップサイズ, iブロックＧＨ[0], 1);
                    }

                    // 地形
                    DxLibDLL.DX.DrawGraph(IマップベースＸ + j * Iチップサイズ + (int)fマップ基準Ｘ, IマップベースＹ + i * Iチップサイズ, iブロックＧＨ[iマップデータ[i, j]], 1);
                }
            }

            // 残像描画
            for (int i = 5; i > 0; --i)
            {
                // Slot 5 is drawn first and faintest (alpha 255 - 160 = 95), only at full speed
                // 12; slot 1 appears from |speed| 2.4 with alpha 223.
                if (System.Math.Abs(fＰ速度) >= F最高速度 * i / 5)
                {
                    DrawChara(mr残像[i].posX, mr残像[i].posY, mr残像[i].i向き, mr残像[i].i跳フラグ, mr残像[i].i下降フラグ, mr残像[i].i走フラグ, mr残像[i].i走カウンタ, 1, 255 - i * 32);
                }
            }

            // キャラクター描画
            DxLibDLL.DX.SetDrawBlendMode(DxLibDLL.DX.DX_BLENDMODE_NOBLEND, 0);
            // Blending goes back to opaque because DrawChara leaves alpha blending on after
            // drawing ghosts.
            DrawChara(fＰＸ, fＰＹ, iＰ向き, iＰ跳フラグ, iＰ下降フラグ, iＰ走フラグ, iＰ走カウンタ, 0, 255);

            // 焚き火を映す
            if (-fマップ基準Ｘ < I画面幅)
            {
                // The campfire sits near the left end of the map, so it is drawn only while the
                // view is within the first 768 pixels; the counter ranges pick frame 1, frame 2,
                // then each of them mirrored.
                if (i焚き火カウンタ <= 10)
                {
                    DxLibDLL.DX.DrawGraph(IマップベースＸ + IキャラＨサイズ + (int)fマップ基準Ｘ, 252, i汎用ＧＨ[3], 1);
                }
                else if (i焚き火カウンタ <= 20)
                {
                    DxLibDLL.DX.DrawGraph(IマップベースＸ + IキャラＨサイズ + (int)fマップ基準Ｘ, 252, i汎用ＧＨ[4], 1);
                }
                else if (i焚き火カウンタ <= 30)
                {
                    DxLibDLL.DX.DrawTurnGraph(IマップベースＸ + IキャラＨサイズ + (int)fマップ基準Ｘ, 252, i汎用ＧＨ[3], 1);
                }
                else
                {
                    DxLibDLL.DX.DrawTurnGraph(IマップベースＸ + IキャラＨサイズ + (int)fマップ基準Ｘ, 252, i汎用ＧＨ[4], 1);
                }
            }

            // 雪
            DrawSnow();

            // 時間
            NumDraw(i制限時間 - i時間, 90, 2, I時間桁数);

            // 速度ゲージ
            for (int i = 0; i < (int)System.Math.Abs(fＰ速度); ++i)
            {
                // One 10-pixel box per whole unit of |speed|, 12 pixels apart; boxes 0 to 8 are
                // green and 9 and up red, so speed 10.7 draws 10 boxes with the last red.
                if (i < F最高速度 - 3)
                {
                    i色 = DxLibDLL.DX.GetColor(0, 255, 0);
                }
                else
                {
                    i色 = DxLibDLL.DX.GetColor(255, 0, 0);
                }
                DxLibDLL.DX.DrawBox(230 + i * 12, 4, 240 + i * 12, Iフォントサイズ, i色, 1);
            }

            // スコア
            NumDraw(iスコア, 470, 2, Iスコア桁数);

            // ハイスコア
            NumDraw(iハイスコア, 670, 2, Iスコア桁数);

            switch (iゲーム状態)
            {
                case I状態＿イベント:
                    // ウインドウ表示
                    DxLibDLL.DX.SetDrawBlendMode(DxLibDLL.DX.DX_BLENDMODE_ALPHA, 128);
                    // The window is drawn at half alpha, then blending is reset before the text so
                    // the text draws opaque.
                    DxLibDLL.DX.DrawGraph(IマップベースＸ * 4 + 1, IマップベースＹ * 2 + 5, i汎用ＧＨ[2], 1);	// マジックナンバー
                    DxLibDLL.DX.SetDrawBlendMode(DxLibDLL.DX.DX_BLENDMODE_NOBLEND, 0);

                    for (int i = 0; i < Iテキストバッファ高; ++i)
                    {
                        // Rows are 17 pixels apart, matching the ▼ placement below.
                        DxLibDLL.DX.DrawString(139, 71 + i * 17, sテキストバッファ[i], DxLibDLL.DX.GetColor(255, 255, 255));
                    }

                    if (bキーウェイトフラグ)
                    {// キーウェイトフラグが立ったら、▼を点滅
                        // The blink counter advances only while waiting for a key, so the prompt
                        // starts from whatever state the last wait left.
                        if (i点滅カウンタ > I点滅時間)
                        {// 一定時間ごとに点滅を切り替え
                            i点滅カウンタ = 0;
                            // スイッチオン・オフ
                            b点滅スイッチ = !b点滅スイッチ;
                        }
                        ++i点滅カウンタ;
                        if (b点滅スイッチ)
                        {
                            DxLibDLL.DX.DrawString(139 + i描画カーソルＸ * 17, 71 + i描画カーソルＹ * 17, "▼", DxLibDLL.DX.GetColor(255, 255, 255));
                        }
                    }
                    break;
                // Rows at 168 and 198 match the cursor at 168 + 30 * iカーソル位置.
                case I状態＿ポーズ:
                    // フレーム
                    DxLibDLL.DX.DrawBox(302, 128, 502, 228, DxLibDLL.DX.GetColor(0, 0, 0), 1);
                    // 文字
                    DxLibDLL.DX.DrawString(352, 138, "ＰＡＵＳＥ", DxLibDLL.DX.GetColor(255, 255, 0));
                    DxLibDLL.DX.DrawString(352, 168, "ゲームに戻る", DxLibDLL.DX.GetColor(255, 255, 255));
                    DxLibDLL.DX.DrawString(352, 198, "タイトルに戻る", DxLibDLL.DX.GetColor(255, 255, 255));
                    // カーソル
                    DxLibDLL.DX.DrawString(322, 168 + 30 * iカーソル位置, "⇒", DxLibDLL.DX.GetColor(255, 255, 255));
                    break;
                // The tally builds up as iクリアカウンタ grows: small gems at 60, medium gems at 120,
                // time at 180, total at 240, the key prompt at 360.
                case I状態＿ゲームクリア:
                    // ゲームクリア画面
                    DxLibDLL.DX.DrawGraph(232, 33, i汎用ＧＨ[5], 0);

                    DxLibDLL.DX.DrawGraph(282, 98, iブロックＧＨ[3], 1);
                    DxLibDLL.DX.DrawGraph(282, 148, iブロックＧＨ[4], 1);

                    if (iクリアカウンタ >= 60)
                    {
                        NumDraw(i取得ジェムＳ数, 412, 108, I個数桁数);
                        NumDraw(iジェムＳスコア, 452, 108, Iスコア桁数);
                    }
                    if (iクリアカウンタ >= 120)
                    {
                        NumDraw(i取得ジェムＭ数, 412, 158, I個数桁数);
                        NumDraw(iジェムＭスコア, 452, 158, Iスコア桁数);
                    }
                    if (iクリアカウンタ >= 180)
                    {
                        NumDraw(i制限時間 - i時間, 402, 208, I時間桁数);
                        NumDraw(i時間スコア, 452, 208, Iスコア桁数);
                    }
                    if (iクリアカウンタ >= 240)
                    {
                        NumDraw(iスコア, 452, 258, Iスコア桁数);
                    }
                    if (iクリアカウンタ >= I最大クリアカウンタ)
                    {
                        DxLibDLL.DX.DrawString(292, 298, "Ｚキーを押して下さい", DxLibDLL.DX.GetColor(255, 255, 255));
                    }
                    break;
                case I状態＿ゲームオーバー:
                    // ゲームオーバー
                    DxLibDLL.DX.DrawBox(302, 128, 522, 228, DxLibDLL.DX.GetColor(0, 0, 0), 1);
                    DxLibDLL.DX.DrawString(327, 138, "ＧＡＭＥ　ＯＶＥＲ", DxLibDLL.DX.GetColor(255, 255, 0));
                    // Menu and cursor appear only after 60 game-over frames.
                    if (iオーバーカウンタ >= I最大オーバーカウンタ)
                    {
                        DxLibDLL.DX.DrawString(327, 168, "     リトライ     ", DxLibDLL.DX.GetColor(255, 255, 255));
                        DxLibDLL.DX.DrawString(327, 198, "     タイトルに戻る", DxLibDLL.DX.GetColor(255, 255, 255));
                        DxLibDLL.DX.DrawString(337, 168 + 30 * iカーソル位置, "⇒", DxLibDLL.DX.GetColor(255, 255, 255));
                    }
                    break;
            }

            // バッファフリップ
            DxLibDLL.DX.ScreenFlip();
        }

        /// <summary>
        /// キャラ絵描画
        /// </summary>
        private static void DrawChara(float fＸ, float fＹ, int i向き, int i跳フラグ, int i下降フラグ, int i走フラグ, int i走カウンタ, int iキャラ番号, int iブレンド)
        {
            // 各変数
            int iチップ番号 = 0;

            // キャラクター番号によってチップの表示を切り替え
            if ((iゲーム状態 == I状態＿イベント && iイベント番号 == 11)
                || (iゲーム状態 == I状態＿ゲームオーバー && iゲームオーバータイプ == 1))
            {// 凍結
                // In the frozen event or a frozen game over, ghosts are skipped and the player
                // shows frame 6.
                if (iキャラ番号 == 1)
                {
                    return; // 残像は描かない
                }
                iチップ番号 = 6;
            }
            else if ((iゲーム状態 == I状態＿イベント && iイベント番号 == 12)
                || (iゲーム状態 == I状態＿ゲームオーバー && iゲームオーバータイプ == 2))
            {//空腹
                // In the hungry event or a hungry game over, ghosts are skipped and the player
                // shows the lying-down frame 5.
                if (iキャラ番号 == 1)
                {
                    return; // 残像は描かない
                }
                iチップ番号 = 5;
            }
            else
            {
                // Priority is airborne, then running, then the warming pose, then standing;
                // airborne shows frame 3 (jump) or 4 (fall).
                if (i跳フラグ == 1)
                {
                    // 跳
                    iチップ番号 = 3 + i下降フラグ;
                }
                else if (i走フラグ != 0)
                {
                    // 走
                    iチップ番号 = 1 + i走カウンタ / 10;
                }
                else if (iキャラ番号 == 0 && i向き == -1 && (fＸ / Iチップサイズ) <= 3)
                {
                    // A player standing still and facing -1 within x ≤ 96, the first three chips
                    // near the campfire, shows the warming frame 7.
                    iチップ番号 = 7;
                }
                else
                {
                    // 停止
                    iチップ番号 = 0;
                }
            }

            // 残像は半透明で表示
            if (iキャラ番号 == 1)
            {
                // Alpha is set here and left on; DrawActScreen resets it before drawing the
                // player.
                DxLibDLL.DX.SetDrawBlendMode(DxLibDLL.DX.DX_BLENDMODE_ALPHA, iブレンド);
            }

            // 向きによって反転
            if (i向き == -1)
            {
                // Facing -1 draws the image unmirrored and any other value mirrored; both subtract
                // 32 so (fＸ, fＹ) is the sprite centre.
                DxLibDLL.DX.DrawGraph(IマップベースＸ + (int)(fＸ - IキャラＨサイズ) + (int)fマップ基準Ｘ, IマップベースＹ + (int)(fＹ - IキャラＨサイズ), iプレイヤーＧＨ[iキャラ番号, iチップ番号], 1);
            }
            else
            {
                DxLibDLL.DX.DrawTurnGraph(IマップベースＸ + (int)(fＸ - IキャラＨサイズ) + (int)fマップ基準Ｘ, IマップベースＹ + (int)(fＹ - IキャラＨサイズ), iプレイヤーＧＨ[iキャラ番号, iチップ番号], 1);
            }
        }

        /// <summary>
        /// 右寄せで配置していく関数
        /// </summary>
        /// <param name="i数値">描画する数値</param>
        /// <param name="iＸ">座標＝右端Ｘ</param>
        /// <param name="iＹ">座標＝Ｙ</param>
        /// <param name="i最大桁数">最大で何桁？</param>
        private static void NumDraw(int i数値, int iＸ, int iＹ, int i最大桁数)
        {
            // 各変数
            int i桁数 = 0;
            int i数値取り出し = 0;

            // 先の桁数を判定
            int i判定数 = 10;
            // i桁数 ends as the digit count minus one: 420 passes 10 and 100 but not 1000, giving 2.
            while (i数値 >= i判定数)
            {
                ++i桁数;
                i判定数 *= 10;
            }

            // 画面に表示
            for (int i = 0; i < i最大桁数; ++i)
            {
                // Digit i (0 = ones) is drawn at iＸ + (i最大桁数 - 1 - i) * 10, so the ones digit sits
                // furthest right; 420 with 6 digits draws 0, 2, 4 at i = 0 to 2, then zeros.
                if (i <= i桁数)
                {
                    i数値取り出し = i数値 % 10;
                }
                else
                {
                    i数値取り出し = 0;
                }

                DxLibDLL.DX.DrawGraph(iＸ + (i最大桁数 - 1 - i) * I数値画像幅, iＹ, i数字ＧＨ[i数値取り出し], 0);

                // Dividing each pass shifts the next digit into the ones place; digits beyond
                // i最大桁数 are not drawn, so 1234567 in six places shows 234567.
                i数値 = i数値 / 10;
            }
        }

        /// <summary>
        /// マップデータ読み込み処理
        /// </summary>
        private static int ReadMapData()
        {
            try
            {
                using (FileStream fs = new FileStream(Sデータフォルダ + "map.dat", FileMode.Open, FileAccess.Read))
                using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS")))
                {
                    string[] txt;
                    int i = 0, j = 0;

                    // Each line is one map row of comma-separated integers filling iマップデータ[i,
                    // 0..]; reading stops at end of file or at a line whose first field is empty
                    // once double quotes are removed.
                    while (sr.Peek() != -1)
                    {
                        txt = sr.ReadLine().Split(',');
                        if (txt[0].Replace("\"", string.Empty) == string.Empty)
                        {
                            break;
                        }

                        for (j = 0; j < txt.Length; j++)
                        {
                            // A non-numeric field makes int.Parse throw, and more than 10 rows or
                            // 400 fields overruns the array; both reach the general catch and
                            // return -1, and cells the file does not reach keep their earlier
                            // values.
                            iマップデータ[i, j] = int.Parse(txt[j]);
                        }
                        ++i;
                    }
                }
            }
            catch (FileNotFoundException)
            {
                // FileNotFoundException is caught before the general handler, so a missing file
                // gets its own short message.
                MessageBox.Show("マップデータが存在しません", "エラー");
                return -1;
            }
            catch (Exception errmsg)
            {
                MessageBox.Show("マップデータ読み込み失敗" + "\n" + errmsg.ToString(), "エラー");
                return -1;
            }

            return 0; //正常終了
        }

        /// <summary>
        /// 雪移動
        /// </summary>
        private static void SnowMove()
        {
            // 各変数
            int i現在粉雪数 = i雪数;
            // i現在粉雪数 is the active count on entry, so the move loop can stop after visiting that
            // many active slots even as i雪数 drops when flakes land.
            int i粉雪出現数 = 0;
            int i雪番号 = 0;

            // 雪を移動
            for (i雪番号 = 0; i雪番号 < I雪上限; ++i雪番号)
            {
                if (sn雪[i雪番号].i使用中フラグ == 1)
                {
                    // GetRand(1) yields 0 or 1, so each frame the horizontal speed is set afresh
                    // to +0.5 or -0.5, a random sideways jitter.
                    sn雪[i雪番号].velocityX = 0.5f - DxLibDLL.DX.GetRand(1);
                    // Fall speed grows 0.02 per frame, reaching 1 pixel per frame after 50 frames.
                    sn雪[i雪番号].velocityY += F雪重力加速度;

                    sn雪[i雪番号].posX += sn雪[i雪番号].velocityX;
                    sn雪[i雪番号].posY += sn雪[i雪番号].velocityY;

                    // 地面に接地すると削除
                    if (sn雪[i雪番号].posY > I画面高)
                    {
                        // Flakes past y 320 free their slot and lower the active count.
                        sn雪[i雪番号].i使用中フラグ = 0;
                        i雪数--;
                    }
                    ++i粉雪出現数;

                    // 判定数が雪数になったら
                    if (i現在粉雪数 == i粉雪出現数)
                    {
                        break;
                    }
                }
            }
            // 雪生成カウンタを計測
            ++i雪カウンタ;
            // The counter restarts after each spawn, so spawns come every i雪出現頻度 + 1 frames.
            if (i雪カウンタ > i雪出現頻度)
            {
                i雪カウンタ = 0;
                // 雪を追加
                for (int i = 0; i < i雪同時出現数; ++i)
                {
                    // 空いた配列番号の雪要素まで加算
                    for (i雪番号 = 0; i雪番号 < I雪上限; ++i雪番号)
                    {
                        // Takes the first free slot; if all 128 are active the search ends at I雪上限
                        // and nothing spawns.
                        if (sn雪[i雪番号].i使用中フラグ == 0)
                        {
                            break;
                        }
                    }
                    // 上限（フリーズ対策）
                    if (i雪番号 < I雪上限)
                    {
                        // 初期値で雪を出現座標
                        sn雪[i雪番号].posX = DxLibDLL.DX.GetRand(I画面幅);
                        // New flakes start at rest on the top edge at a random x across the
                        // 768-pixel width.
                        sn雪[i雪番号].posY = 0;
                        // 初期値で雪を速度
                        sn雪[i雪番号].velocityX = 0;
                        sn雪[i雪番号].velocityY = 0;
                        // 使用フラグオン
                        sn雪[i雪番号].i使用中フラグ = 1;
                        // 現在の雪の総数を増やす
                        i雪数++;

                    }
                }
            }
        }

        /// <summary>
        /// 雪描画
        /// </summary>
        private static void DrawSnow()
        {
            int i総雪数 = 0;

            for (int i = 0; i < I雪上限; ++i)
            {
                if (sn雪[i].i使用中フラグ == 1)
                {
                    // Each flake is a filled white circle of radius 2 offset by the map base but
                    // not by the scroll, so snow stays fixed to the screen while the map moves.
                    DxLibDLL.DX.DrawCircle(IマップベースＸ + (int)sn雪[i].posX, IマップベースＹ + (int)sn雪[i].posY, 2, DxLibDLL.DX.GetColor(255, 255, 255), 1);

                    ++i総雪数;

                    // 判定数が雪数になったら
                    if (i雪数 == i総雪数)
                    {
                        // Stops once i雪数 active slots have been drawn, so the rest of the pool is
                        // not scanned.
                        return;
                    }
                }
            }
        }
    }
}
