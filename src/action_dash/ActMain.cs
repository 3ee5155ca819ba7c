/*
 * Runs the action stage one frame at a time. ActMain loops until the window closes, Escape is
 * pressed or a frame returns something other than "continue", and each frame calls FrameStart,
 * ActMove and DrawActScreen in that order. ActMove picks a handler from the shared iゲーム状態, then
 * always animates the snow and the fire. Events type script characters into the text buffer, and
 * EventEnd chooses the next state from iイベント番号. Play moves the player, scrolls, collects gems,
 * sinks the ice on the way back and starts event 11 or 12 when she is lost. Results pass up
 * unchanged: -1 forced exit, 0 retry, 1 title.
 */
namespace action_dash
{
    partial class Game
    {
        //---定数---//

        // ActMain の戻り値（-1:強制終了 0:もう一度 1:タイトルに戻る）のほかに、ゲームを続ける値
        private const int I結果＿継続 = 2;

        // クリア時の点数
        private const int IジェムＳ点数 = 100;			// ジェムＳ１個の点数
        private const int IジェムＭ点数 = 300;			// ジェムＭ１個の点数
        /// <summary>
        /// With these constants, 2 S gems, 1 M gem and 200 seconds left score 200 + 300 + 20000 =
        /// 20500.
        /// </summary>
        private const int I時間点数 = 100;				// 残り時間１秒の点数

        //---変数定義---//
        private static int i崩壊列 = 0;	//　次に崩壊する列（ジェムＬのあった列から焚き火へ向かう）

        /// <summary>
        /// アクションゲームメイン処理
        /// </summary>
        private static int ActMain()
        {
            int i結果 = I結果＿継続;

            // メインループ
            i現在時刻 = DxLibDLL.DX.GetNowCount();
            // DX.ProcessMessage returns nonzero once the window is closed or fails, so that and
            // Escape are the only ways out that return -1.
            while (DxLibDLL.DX.ProcessMessage() == 0
                && DxLibDLL.DX.CheckHitKey(DxLibDLL.DX.KEY_INPUT_ESCAPE) == 0)
            {
                // フレームの待ち合わせとキー入力
                FrameStart();

                // １フレームの処理
                i結果 = ActMove();
                // A frame that decides to leave returns before drawing, so that frame is never
                // shown.
                if (i結果 != I結果＿継続)
                {
                    return i結果;
                }

                // 描画
                DrawActScreen();
                // Counts only frames that were drawn.
                iＦＰＳカウンタ++;
            }

            // 終了処理
            return -1;
        }

        /// <summary>
        /// １フレームの処理（ゲーム状態ごと）
        /// </summary>
        private static int ActMove()
        {
            // A state that matches no case leaves the result at "continue". Event and play never
            // end ActMain; only pause, clear and game over return other values.
            int i結果 = I結果＿継続;

            switch (iゲーム状態)
            {
                case I状態＿イベント:
                    EventMove();
                    break;
                case I状態＿プレイ:
                    PlayMove();
                    break;
                case I状態＿ポーズ:
                    i結果 = PauseMove();
                    break;
                case I状態＿ゲームクリア:
                    i結果 = ClearMove();
                    break;
                case I状態＿ゲームオーバー:
                    i結果 = OverMove();
                    break;
            }

            // 雪をアニメーション
            SnowMove();

            // 焚き火のアニメーション
            ++i焚き火カウンタ;
            // The fire counter cycles through 0..40, so one animation period is 41 frames.
            if (i焚き火カウンタ > 40)
            {
                i焚き火カウンタ = 0;
            }

            return i結果;
        }

        /// <summary>
        /// イベント処理　文章を１文字ずつテキストバッファに送る
        /// </summary>
        private static void EventMove()
        {
            string s文章;
            char c文字;

            // 改行記号で待機中はＺキーで次へ
            if (bキーウェイトフラグ)
            {
                // While waiting, only a fresh A press (edge) clears the wait. The typing counter
                // is not advanced, so no character comes out during the wait.
                if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_A) != 0)
                {
                    bキーウェイトフラグ = false;
                }
                return;
            }

            // 一定時間ごとに１文字
            ++i文字表示カウンタ;
            // One character is emitted every I文字表示時間 frames. The counter restarts at 0 after each
            // one.
            if (i文字表示カウンタ < I文字表示時間)
            {
                return;
            }
            i文字表示カウンタ = 0;

            // 次の文字を取り出し、参照位置を進める
            s文章 = (string)as文章[i参照行位置];
            // Passing the end of a line moves to the start of the next, so lines join without any
            // break of their own. This requires every line to be non-empty and the script to reach
            // an 'E' before its last line, because the line index is never checked against as文章.
            c文字 = s文章[i参照文字位置];
            ++i参照文字位置;
            if (i参照文字位置 >= s文章.Length)
            {
                ++i参照行位置;
                i参照文字位置 = 0;
            }

            // '@', 'C', 'B' and 'E' are always treated as commands, so these letters can never
            // appear in the displayed text.
            switch (c文字)
            {
                case '@':	// 改行
                    Kaigyou();
                    break;
                case 'C':	// 文章を消す
                    // Clears every row and puts the cursor back at the top left, so the next text
                    // starts afresh.
                    for (int i = 0; i < Iテキストバッファ高; ++i)
                    {
                        sテキストバッファ[i] = string.Empty;
                    }
                    i描画カーソルＸ = 0;
                    i描画カーソルＹ = 0;
                    break;
                case 'B':	// Ｚキー待ち
                    bキーウェイトフラグ = true;
                    break;
                case 'E':	// イベント終了
                    bイベント終了フラグ = true;
                    break;
                default:
                    // 行がいっぱいなら改行
                    if (i描画カーソルＸ >= Iテキストバッファ幅)
                    {
                        Kaigyou();
                    }
                    sテキストバッファ[i描画カーソルＹ] += c文字;
                    ++i描画カーソルＸ;
                    break;
            }

            // EventEnd runs in the same frame that reads 'E'.
            if (bイベント終了フラグ)
            {
                EventEnd();
            }
        }

        /// <summary>
        /// イベント終了後、イベント番号に応じて次の状態へ
        /// </summary>
        private static void EventEnd()
        {
            // Events 0 and 1 resume play, 2 scores a clear, and 11 and 12 lose the game. Any other
            // number leaves the state unchanged.
            switch (iイベント番号)
            {
                case 0:	// ジェム探し開始
                case 1:	// 帰り道
                    iゲーム状態 = I状態＿プレイ;
                    // The BGM is stopped by EventStart and restarted here, so it plays only during
                    // play and pause.
                    DxLibDLL.DX.PlaySoundMem(iＢＧＭＳＨ[0], DxLibDLL.DX.DX_PLAYTYPE_LOOP);
                    break;
                case 2:	// 帰還完了
                    iジェムＳスコア = i取得ジェムＳ数 * IジェムＳ点数;
                    iジェムＭスコア = i取得ジェムＭ数 * IジェムＭ点数;
                    // Scores the seconds left. For example, with i時間 = i制限時間 - 200 this gives 200
                    // * 100 = 20000.
                    i時間スコア = (i制限時間 - i時間) * I時間点数;
                    iスコア = iジェムＳスコア + iジェムＭスコア + i時間スコア;
                    // A tie keeps the old high score, because the test is strict.
                    if (iスコア > iハイスコア)
                    {
                        iハイスコア = iスコア;
                    }
                    // Resetting the counter restarts the tally display that ClearMove steps
                    // through.
                    iクリアカウンタ = 0;
                    iゲーム状態 = I状態＿ゲームクリア;
                    break;
                case 11:	// 凍結
                case 12:	// 空腹
                    // Event 11 gives game-over type 1 and event 12 gives type 2.
                    iゲームオーバータイプ = (iイベント番号 == 11) ? 1 : 2;
                    iオーバーカウンタ = 0;
                    // The menu opens on entry 0 of 0..1, which OverMove treats as retry.
                    iカーソル位置 = 0;
                    i最大カーソル位置 = 1;
                    iゲーム状態 = I状態＿ゲームオーバー;
                    break;
            }
        }

        /// <summary>
        /// プレイを止めてイベント開始
        /// </summary>
        private static void EventStart(int iイベント)
        {
            // Every switch from play to an event stops the BGM.
            DxLibDLL.DX.StopSoundMem(iＢＧＭＳＨ[0]);
            iイベント番号 = iイベント;
            EventInit();
            iゲーム状態 = I状態＿イベント;
        }

        /// <summary>
        /// プレイ中の処理
        /// </summary>
        private static void PlayMove()
        {
            // ポーズ
            if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_B) != 0)
            {
                // Pause opens on entry 0 (resume) of 0..1. It returns before any movement or
                // timing, so nothing moves and the clock stops while paused.
                iカーソル位置 = 0;
                i最大カーソル位置 = 1;
                iゲーム状態 = I状態＿ポーズ;
                return;
            }

            // 帰り道の氷の崩壊
            BlockHoukai();

            // 左右の移動（氷の上なので少しずつ加速し、離すと少しずつ止まる）
            if ((i入力 & DxLibDLL.DX.PAD_INPUT_RIGHT) != 0)
            {
                // Right wins when both directions are held. The speed grows by F移動速度 each frame up
                // to fＰ最高速度.
                iＰ向き = 1;
                fＰ速度 = System.Math.Min(fＰ速度 + F移動速度, fＰ最高速度);
            }
            else if ((i入力 & DxLibDLL.DX.PAD_INPUT_LEFT) != 0)
            {
                iＰ向き = -1;
                fＰ速度 = System.Math.Max(fＰ速度 - F移動速度, -fＰ最高速度);
            }
            else if (fＰ速度 > 0)
            {
                // With no direction held, the speed moves toward 0 by F移動速度 per frame and clamps
                // at 0, so it never overshoots into the other direction.
                fＰ速度 = System.Math.Max(fＰ速度 - F移動速度, 0);
            }
            else
            {
                fＰ速度 = System.Math.Min(fＰ速度 + F移動速度, 0);
            }

            // ジャンプ
            if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_A) != 0 && iＰ跳フラグ == 0)
            {
                // A jump needs a fresh A press while iＰ跳フラグ is 0. Gravity is added in the same
                // frame, including the jump frame.
                fＰ落下速度 = -Fジャンプ力;
            }
            fＰ落下速度 += F重力加速度;

            // 移動・地形との当たり判定
            fＰ前Ｘ = fＰＸ;
            // Position and both velocities go by ref, and the velocities also go by value as this
            // frame's intended move. CharMove may change any of them and the jump flag.
            CharMove(ref fＰＸ, ref fＰＹ, ref fＰ速度, ref fＰ落下速度, fＰ速度, fＰ落下速度, IＣＸサイズ, IＣＹサイズ, ref iＰ跳フラグ);
            // The descending flag is read after collision, so it reflects the speed CharMove left.
            iＰ下降フラグ = (fＰ落下速度 > 0) ? 1 : 0;

            // 走りアニメーション
            iＰ走フラグ = (fＰ速度 != 0) ? 1 : 0;
            ++iＰ走カウンタ;
            // The run counter cycles 0..19 every frame, even while standing still.
            if (iＰ走カウンタ >= 20)
            {
                iＰ走カウンタ = 0;
            }

            // 残像（古いものへ送り、先頭に今の状態）
            for (int i = I残像数 - 1; i > 0; --i)
            {
                // Copies from the back so each entry is read before it is overwritten. Index 0
                // becomes the newest state and the oldest is dropped.
                mr残像[i] = mr残像[i - 1];
            }
            mr残像[0].posX = fＰＸ;
            mr残像[0].posY = fＰＹ;
            mr残像[0].i向き = iＰ向き;
            mr残像[0].i跳フラグ = iＰ跳フラグ;
            mr残像[0].i下降フラグ = iＰ下降フラグ;
            mr残像[0].i走フラグ = iＰ走フラグ;
            mr残像[0].i走カウンタ = iＰ走カウンタ;

            // スクロール（プレイヤーを画面の中央に、マップの両端は越えない）
            fスクロールＸ = I画面幅 / 2 - fＰＸ;
            // Keeps the map base between I画面幅 - Iマップ幅 * Iチップサイズ and 0. Near the start the positive
            // scroll clamps to 0; near the far end the map's right edge stays on the screen's
            // right edge.
            fマップ基準Ｘ = System.Math.Min(0, System.Math.Max(fスクロールＸ, I画面幅 - Iマップ幅 * Iチップサイズ));

            // 体に触れたジェムを回収
            for (int i = -1; i <= 1; ++i)
            {
                // Samples six points: the left and right edges at the top, middle and bottom of
                // the half-size box.
                GetSoundGem(fＰＸ - FＣＸＨサイズ, fＰＹ + FＣＹＨサイズ * i);
                GetSoundGem(fＰＸ + FＣＸＨサイズ, fＰＹ + FＣＹＨサイズ * i);
            }
            // Collecting a gem can start an event, as the gem L does with event 1; play stops for
            // this frame if so.
            if (iゲーム状態 != I状態＿プレイ)
            {
                return;
            }

            // 海に落ちると凍結（足元が海、またはマップの下）
            if (GetChipParam(fＰＸ, fＰＹ + FＣＹＨサイズ) == 2 || fＰＹ - FＣＹＨサイズ >= Iマップ高 * Iチップサイズ)
            {
                // She freezes if the point under her feet is sea, or if even the top of her box is
                // below the map bottom.
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[6], DxLibDLL.DX.DX_PLAYTYPE_BACK);
                EventStart(11);
                return;
            }

            // ジェムＬを持って焚き火まで戻れば帰還
            if (i往復フラグ == 1 && fＰＸ / Iチップサイズ <= 3)
            {
                // The test is in floating point, so it holds up to fＰＸ = 3 * Iチップサイズ. It applies
                // only on the return trip.
                EventStart(2);
                return;
            }

            // 時間
            ++i時間カウンタ;
            // One second is counted every 60 play frames. Events, pause, clear and game over do
            // not count time.
            if (i時間カウンタ >= 60)
            {
                i時間カウンタ = 0;
                ++i時間;
            }

            // 制限時間になると空腹
            if (i時間 >= i制限時間)
            {
                // The check follows the increment, so event 12 starts in the frame i時間 reaches
                // i制限時間.
                EventStart(12);
            }
        }

        /// <summary>
        /// 帰り道の氷の崩壊　崩壊開始時間の後、崩壊上昇時間だけ氷が浮き上がり、崩壊時間ごとに１列ずつ沈む
        /// </summary>
        private static void BlockHoukai()
        {
            // Does nothing on the outbound trip, and once i崩壊列 has gone below 0 (column 0 done).
            if (i往復フラグ == 0 || i崩壊列 < 0)
            {
                return;
            }

            // 崩壊が始まるまで
            if (i崩壊開始カウンタ < i崩壊開始時間)
            {
                // Timeline: i崩壊開始時間 idle frames, then i崩壊上昇時間 rising frames, then one column every
                // i崩壊時間 frames. With all counters at 0, the first column sinks on frame start +
                // rise + collapse.
                ++i崩壊開始カウンタ;
                return;
            }

            // 崩壊中の氷が浮き上がる間
            if (i崩壊上昇カウンタ == 0)
            {
                // The sound plays on the first rising frame.
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[7], DxLibDLL.DX.DX_PLAYTYPE_BACK);
            }
            if (i崩壊上昇カウンタ < i崩壊上昇時間)
            {
                ++i崩壊上昇カウンタ;
                return;
            }

            // 崩壊時間ごとに１列、海の上の氷は海に、その上の氷は消える
            ++i崩壊カウンタ;
            if (i崩壊カウンタ < i崩壊時間)
            {
                return;
            }
            i崩壊カウンタ = 0;
            // Scans the rows from the top, and the bottom row is never changed. Each row is tested
            // against the row below before that row changes, so in stacked ice the lower block
            // over sea becomes sea and the upper block becomes 0.
            for (int i = 0; i < Iマップ高 - 1; ++i)
            {
                if (iマップデータ[i, i崩壊列] == 1)
                {
                    iマップデータ[i, i崩壊列] = (iマップデータ[i + 1, i崩壊列] == 2) ? 2 : 0;
                }
            }
            // Columns sink one at a time toward column 0 (the fire side).
            --i崩壊列;
            ++i崩壊数;
            DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[8], DxLibDLL.DX.DX_PLAYTYPE_BACK);
        }

        /// <summary>
        /// ゲームクリア中の処理
        /// </summary>
        private static int ClearMove()
        {
            // 集計を順に表示
            if (iクリアカウンタ < I最大クリアカウンタ)
            {
                ++iクリアカウンタ;
                return I結果＿継続;
            }

            // Ｚキーでタイトルに戻る
            if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_A) != 0)
            {
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[1], DxLibDLL.DX.DX_PLAYTYPE_BACK);
                return 1;
            }
            return I結果＿継続;
        }

        /// <summary>
        /// ポーズ中の処理
        /// </summary>
        private static int PauseMove()
        {
            CursorMove();
            if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_A) != 0)
            {
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[1], DxLibDLL.DX.DX_PLAYTYPE_BACK);
                // Entry 1 stops the BGM and returns 1. Entry 0 resumes play; the BGM was never
                // stopped on pause.
                if (iカーソル位置 == 1)
                {// タイトルに戻る
                    DxLibDLL.DX.StopSoundMem(iＢＧＭＳＨ[0]);
                    return 1;
                }
                // ゲームに戻る
                iゲーム状態 = I状態＿プレイ;
            }
            return I結果＿継続;
        }

        /// <summary>
        /// ゲームオーバー中の処理
        /// </summary>
        private static int OverMove()
        {
            // メニューが出るまで待つ
            if (iオーバーカウンタ < I最大オーバーカウンタ)
            {
                ++iオーバーカウンタ;
                return I結果＿継続;
            }

            CursorMove();
            if ((iエッジ入力 & DxLibDLL.DX.PAD_INPUT_A) != 0)
            {
                DxLibDLL.DX.PlaySoundMem(iＳＥＳＨ[1], DxLibDLL.DX.DX_PLAYTYPE_BACK);
                // Entry 0 sets the retry flag and returns 0 (play again); entry 1 returns 1.
                if (iカーソル位置 == 0)
                {// リトライ（焚き火から）
                    bリトライフラグ = true;
                    return 0;
                }
                // タイトルに戻る
                return 1;
            }
            return I結果＿継続;
        }
    }
}
