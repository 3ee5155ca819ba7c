/*
 * xUnit tests that drive Game's private static state through ActMove with made-up key input,
 * starting each game with ActInit and the shipped map. All tests share Game's static fields, so
 * parallel runs are disabled. Frame works out the key edges the way a real frame does, and
 * SkipEvent presses A whenever the script waits. The tests cover map loading, text typing,
 * running, jumping, pause, both ways of losing, retry, the ice sinking and the clear score with
 * the high score.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace action_dash
{
    public partial class Game
    {
        /// <summary>
        /// ゲームの private なメンバを、ゲーム自身の処理を通して確かめる（テストで見つかるよう、このアセンブリでは Game を public に）
        /// </summary>
        public class Tests
        {
            /// <summary>
            /// xUnit makes a new instance for each test, so this reset runs before every test. It
            /// clears input and the retry flag so state from the previous test does not leak.
            /// </summary>
            public Tests()
            {
                // マップデータは作業フォルダから読む
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                i難易度 = 0;
                bリトライフラグ = false;
                i入力 = 0;
            }

            /// <summary>
            /// キー入力を与えて１フレーム進める（ActMain と同じ入力の扱い）
            /// </summary>
            private static int Frame(int i今回入力)
            {
                // The edge is the set of bits pressed now but not last frame. Holding A for two
                // frames gives an A edge only on the first.
                iエッジ入力 = (i今回入力 & ~i入力);
                i入力 = i今回入力;
                return ActMove();
            }

            /// <summary>
            /// イベントの文章をＺキーで送り、イベントが終わるまで進める
            /// </summary>
            private static void SkipEvent()
            {
                for (int i = 0; i < 10000 && iゲーム状態 == I状態＿イベント; ++i)
                {
                    // A is pressed only when the script waits and A was up last frame, so every
                    // press is a new edge. The 10000-frame cap stops a stuck event from hanging
                    // the test.
                    Frame(bキーウェイトフラグ && i入力 == 0 ? DxLibDLL.DX.PAD_INPUT_A : 0);
                }
            }

            [Fact]
            public void ReadMapDataLoadsTheShippedMap()
            {
                // Reading the map must return 0. The pixel points are then checked for ice (1)
                // above sea (2).
                Assert.Equal(0, ReadMapData());
                // スタート地点の下は氷、その下は海、ジェムＬは１つ
                Assert.Equal(1, GetChipParam(128, 256));
                Assert.Equal(2, GetChipParam(128, 300));
                int iジェムＬ = 0;
                foreach (int iチップ in iマップデータ)
                {
                    iジェムＬ += (iチップ == 5) ? 1 : 0;
                }
                Assert.Equal(1, iジェムＬ);
            }

            [Fact]
            public void EventTypesTextByControlLettersAndItsEndStartsPlay()
            {
                ActInit();
                // 最初の B で止まるまで（30文字で折り返す）
                for (int i = 0; i < 1000 && !bキーウェイトフラグ; ++i)
                {
                    Frame(0);
                }
                Assert.Equal("伝説のサウンドジェムを求めて、はるばるここ氷湖までやって来ま", sテキストバッファ[0]);
                Assert.Equal("した。", sテキストバッファ[1]);
                // Z を押すまで待つ
                for (int i = 0; i < 30; ++i)
                {
                    Frame(0);
                }
                Assert.Equal("した。", sテキストバッファ[1]);
                // 次の "@" で改行してから続く
                Frame(DxLibDLL.DX.PAD_INPUT_A);
                for (int i = 0; i < 1000 && !bキーウェイトフラグ; ++i)
                {
                    Frame(0);
                }
                Assert.Equal("うーん、ブルブル。", sテキストバッファ[2]);
                SkipEvent();
                Assert.Equal(I状態＿プレイ, iゲーム状態);
            }

            [Fact]
            public void HoldingRightRunsOverTheMapAndTakesGemS()
            {
                ActInit();
                SkipEvent();
                // After 90 frames held right, she has passed x 400, the map has scrolled, one S
                // gem is taken and the chip at column 12, row 7 reads 0.
                for (int i = 0; i < 90; ++i)
                {
                    Frame(DxLibDLL.DX.PAD_INPUT_RIGHT);
                }
                Assert.True(fＰＸ > 400);
                Assert.True(fマップ基準Ｘ < 0);
                Assert.Equal(1, i取得ジェムＳ数);
                Assert.Equal(6.1f, fＰ最高速度, 3);
                Assert.Equal(0, GetChipParam(12 * Iチップサイズ, 7 * Iチップサイズ));
            }

            [Fact]
            public void ZJumpsAndSheLandsOnTheIce()
            {
                ActInit();
                SkipEvent();
                float fＹ = fＰＹ;
                // Holding A gives only one edge, so she jumps once. f最高 keeps the smallest Y, her
                // highest point, since Y grows downward.
                Frame(DxLibDLL.DX.PAD_INPUT_A);
                float f最高 = fＰＹ;
                for (int i = 0; i < 100; ++i)
                {
                    Frame(DxLibDLL.DX.PAD_INPUT_A);
                    f最高 = Math.Min(f最高, fＰＹ);
                }
                Assert.True(fＹ - f最高 > 100);
                // She must land within 1 pixel of the starting height and be back on the ground.
                Assert.InRange(fＰＹ, fＹ, fＹ + 1);
                Assert.Equal(0, iＰ跳フラグ);
            }

            [Fact]
            public void PausesReturnToTitleReturnsOne()
            {
                ActInit();
                SkipEvent();
                Frame(DxLibDLL.DX.PAD_INPUT_B);
                Assert.Equal(I状態＿ポーズ, iゲーム状態);
                // Moves the cursor to entry 1 (title) before confirming with A.
                Frame(DxLibDLL.DX.PAD_INPUT_DOWN);
                Frame(0);
                Assert.Equal(1, Frame(DxLibDLL.DX.PAD_INPUT_A));
            }

            [Fact]
            public void FallingIntoTheSeaFreezesHerThroughEvent11()
            {
                ActInit();
                SkipEvent();
                // 右へ走り続けると最初の海の切れ目に落ちる
                for (int i = 0; i < 600 && iゲーム状態 == I状態＿プレイ; ++i)
                {
                    Frame(DxLibDLL.DX.PAD_INPUT_RIGHT);
                }
                Assert.Equal(I状態＿イベント, iゲーム状態);
                Assert.Equal(11, iイベント番号);
                SkipEvent();
                Assert.Equal(I状態＿ゲームオーバー, iゲーム状態);
                Assert.Equal(1, iゲームオーバータイプ);
            }

            [Fact]
            public void TheTimeLimitLeavesHerHungryThroughEvent12()
            {
                ActInit();
                SkipEvent();
                // One second from the limit: 59 frames keep playing, and the 60th reaches the
                // limit.
                i時間 = i制限時間 - 1;
                for (int i = 0; i < 59; ++i)
                {
                    Frame(0);
                }
                Assert.Equal(I状態＿プレイ, iゲーム状態);
                Frame(0);
                Assert.Equal(12, iイベント番号);
                Assert.Equal(0, i制限時間 - i時間);
                SkipEvent();
                Assert.Equal(I状態＿ゲームオーバー, iゲーム状態);
                Assert.Equal(2, iゲームオーバータイプ);
            }

            [Fact]
            public void RetryWaitsForTheMenuThenStartsAgainAtTheFire()
            {
                ActInit();
                SkipEvent();
                i時間 = i制限時間;
                Frame(0);
                SkipEvent();
                // メニューが出るまでＺは効かない
                Assert.Equal(I結果＿継続, Frame(DxLibDLL.DX.PAD_INPUT_A));
                for (int i = 0; i < I最大オーバーカウンタ; ++i)
                {
                    Frame(0);
                }
                Assert.Equal(0, Frame(DxLibDLL.DX.PAD_INPUT_A));
                Assert.True(bリトライフラグ);
                // ActInit with the retry flag set places her at x 80 facing left and uses another
                // script.
                ActInit();
                Assert.Equal(80f, fＰＸ);
                Assert.Equal(-1, iＰ向き);
                Assert.Equal("ふぅーっ、生き返ります～。B", as文章[0]);
            }

            /// <summary>
            /// ジェムＬを取って帰り道のプレイまで進める
            /// </summary>
            private static void TakeGemL()
            {
                ActInit();
                SkipEvent();
                // Collecting the gem at column 391 directly starts event 1, and SkipEvent then
                // hands over to the return trip.
                fＰＸ = 390 * Iチップサイズ;
                GetSoundGem(391 * Iチップサイズ, 7 * Iチップサイズ);
                Assert.Equal(1, iイベント番号);
                SkipEvent();
            }

            [Fact]
            public void OnTheWayBackTheIceBehindHerCollapsesAndNoLongerHoldsHer()
            {
                TakeGemL();
                // One frame short of start + rise + collapse, so column 391 is still ice. The next
                // frame sinks it while column 390 stays ice.
                for (int i = 0; i < i崩壊開始時間 + i崩壊上昇時間 + i崩壊時間 - 1; ++i)
                {
                    Frame(0);
                }
                Assert.Equal(1, GetChipParam(391 * Iチップサイズ, 8 * Iチップサイズ));
                Frame(0);
                // ジェムＬのあった列から沈み始める
                Assert.Equal(2, GetChipParam(391 * Iチップサイズ, 8 * Iチップサイズ));
                Assert.Equal(1, GetChipParam(390 * Iチップサイズ, 8 * Iチップサイズ));
                // Standing still, she sinks when the collapse reaches her column and freezes
                // through event 11.
                for (int i = 0; i < 200 && iゲーム状態 == I状態＿プレイ; ++i)
                {
                    Frame(0);
                }
                Assert.Equal(11, iイベント番号);
                Assert.Equal(2, GetChipParam(fＰＸ, 8 * Iチップサイズ));
            }

            [Fact]
            public void BackAtTheFireWithGemLClearsWithTheScoreAndKeepsTheHighScore()
            {
                iハイスコア = 0;
                // The first run scores 20500 and the second 10500. The high score stays at 20500
                // because only a higher score replaces it.
                int[] i残り時間 = { 200, 100 };
                foreach (int i秒 in i残り時間)
                {
                    TakeGemL();
                    // Starting at x 140, walking left reaches the fire check within the 100-frame
                    // cap.
                    fＰＸ = 140;
                    i取得ジェムＳ数 = 2;
                    i取得ジェムＭ数 = 1;
                    i時間 = i制限時間 - i秒;
                    for (int i = 0; i < 100 && iゲーム状態 == I状態＿プレイ; ++i)
                    {
                        Frame(DxLibDLL.DX.PAD_INPUT_LEFT);
                    }
                    Assert.Equal(2, iイベント番号);
                    SkipEvent();
                    Assert.Equal(I状態＿ゲームクリア, iゲーム状態);
                    Assert.Equal(iジェムＳスコア + iジェムＭスコア + i時間スコア, iスコア);
                    Assert.Equal(2 * IジェムＳ点数 + IジェムＭ点数 + i秒 * I時間点数, iスコア);
                    Assert.Equal(2 * IジェムＳ点数 + IジェムＭ点数 + 200 * I時間点数, iハイスコア);
                    for (int i = 0; i < I最大クリアカウンタ; ++i)
                    {
                        Frame(0);
                    }
                    Assert.Equal(1, Frame(DxLibDLL.DX.PAD_INPUT_A));
                }
            }
        }
    }
}
