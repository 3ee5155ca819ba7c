// DXライブラリ .NET版（DxLibDLL.DX）の代替スタブ。
// 本物のDXライブラリはWindows専用でパッケージとして配布されていないため、ゲームが呼ぶメンバだけを
// Windows Forms と System.Drawing で実装している（Linux では Mono 上で動く）。
// 描画は裏画面のビットマップに行い、ScreenFlip でウィンドウに表示する。サウンドは何も再生しない。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace DxLibDLL
{
    /// <summary>
    /// Imitates the DxLib static API with Windows Forms and System.Drawing. Drawing goes to an
    /// off-screen bitmap sized by SetGraphMode. DxLib_Init opens a form that repaints from that
    /// bitmap, and ScreenFlip copies the bitmap to the form. Key events on the form fill the
    /// pressed-key set read by the input functions, and graph handles are indices into a list of
    /// loaded bitmaps.
    /// </summary>
    public static class DX
    {
        //---定数---//
        public const int DX_SCREEN_BACK = -2;
        public const int DX_BLENDMODE_NOBLEND = 0;
        public const int DX_BLENDMODE_ALPHA = 1;
        public const int DX_PLAYTYPE_BACK = 1;
        public const int DX_PLAYTYPE_LOOP = 3;
        public const int DX_INPUT_KEY_PAD1 = 0x1001;
        public const int PAD_INPUT_DOWN = 0x1;
        public const int PAD_INPUT_LEFT = 0x2;
        public const int PAD_INPUT_RIGHT = 0x4;
        public const int PAD_INPUT_UP = 0x8;
        public const int PAD_INPUT_A = 0x10;		// Ｚキー
        public const int PAD_INPUT_B = 0x20;		// Ｘキー
        public const int KEY_INPUT_ESCAPE = 0x01;

        //---変数---//
        private static string sタイトル = "";
        private static Form f画面 = null;
        private static bool b閉じた = false;
        private static Bitmap bmp裏画面 = new Bitmap(640, 480);
        private static Graphics g裏画面 = Graphics.FromImage(bmp裏画面);
        private static readonly List<Image> l画像 = new List<Image>();
        private static readonly Dictionary<int, Image> d反転画像 = new Dictionary<int, Image>();
        private static readonly HashSet<Keys> h押下キー = new HashSet<Keys>();
        private static readonly Random r乱数 = new Random();
        private static string sフォント名 = "";
        private static int iフォントサイズ = 16;
        private static Font fフォント = null;
        private static float fアルファ = 1f;

        //---ウィンドウ---//
        public static int SetMainWindowText(string WindowText)
        {
            sタイトル = WindowText;
            return 0;
        }

        public static int ChangeWindowMode(int Flag)
        {
            // The flag is ignored and the window never becomes full screen, whereas DxLib switches
            // to full screen when the flag is FALSE.
            return 0;	// ウィンドウモードのみ
        }

        public static int SetGraphMode(int ScreenSizeX, int ScreenSizeY, int ColorBitDepth)
        {
            g裏画面.Dispose();
            bmp裏画面.Dispose();
            bmp裏画面 = new Bitmap(ScreenSizeX, ScreenSizeY);
            g裏画面 = Graphics.FromImage(bmp裏画面);
            return 0;
        }

        public static int DxLib_Init()
        {
            try
            {
                f画面 = new Form();
                f画面.Text = sタイトル;
                f画面.ClientSize = bmp裏画面.Size;
                f画面.FormBorderStyle = FormBorderStyle.FixedSingle;
                f画面.MaximizeBox = false;
                f画面.KeyDown += (s, e) => h押下キー.Add(e.KeyCode);
                f画面.KeyUp += (s, e) => h押下キー.Remove(e.KeyCode);
                f画面.Deactivate += (s, e) => h押下キー.Clear();
                f画面.Paint += (s, e) => e.Graphics.DrawImageUnscaled(bmp裏画面, 0, 0);
                f画面.FormClosed += (s, e) => b閉じた = true;
                f画面.Show();
                Application.DoEvents();
                return 0;
            }
            catch (Exception)
            {
                return -1;	// 画面を開けない
            }
        }

        public static int DxLib_End()
        {
            if (f画面 != null && !b閉じた)
            {
                f画面.Close();
            }
            return 0;
        }

        public static int ProcessMessage()
        {
            Application.DoEvents();
            return (f画面 == null || b閉じた) ? -1 : 0;
        }

        public static int SetDrawScreen(int DrawScreen)
        {
            return 0;	// 描画先は常に裏画面
        }

        public static int SetWaitVSyncFlag(int Flag)
        {
            return 0;
        }

        public static int ScreenFlip()
        {
            if (f画面 != null && !b閉じた)
            {
                using (Graphics g = f画面.CreateGraphics())
                {
                    g.DrawImageUnscaled(bmp裏画面, 0, 0);
                }
            }
            return 0;
        }

        //---描画---//
        public static int ClearDrawScreen()
        {
            g裏画面.Clear(Color.Black);
            return 0;
        }

        public static int GetColor(int Red, int Green, int Blue)
        {
            return (Red << 16) | (Green << 8) | Blue;
        }

        private static Color C色(int Color)
        {
            return System.Drawing.Color.FromArgb((int)(fアルファ * 255), (Color >> 16) & 255, (Color >> 8) & 255, Color & 255);
        }

        public static int SetDrawBlendMode(int BlendMode, int BlendParam)
        {
            fアルファ = (BlendMode == DX_BLENDMODE_ALPHA) ? Math.Max(0, Math.Min(255, BlendParam)) / 255f : 1f;
            return 0;
        }

        public static int LoadGraph(string FileName)
        {
            if (!File.Exists(FileName))
            {
                return -1;
            }
            using (Image i読込 = Image.FromFile(FileName))
            {
                l画像.Add(new Bitmap(i読込));
            }
            return l画像.Count - 1;
        }

        public static int DerivationGraph(int SrcX, int SrcY, int Width, int Height, int SrcGraphHandle)
        {
            if (SrcGraphHandle < 0 || SrcGraphHandle >= l画像.Count)
            {
                return -1;
            }
            l画像.Add(((Bitmap)l画像[SrcGraphHandle]).Clone(new Rectangle(SrcX, SrcY, Width, Height), PixelFormat.Format32bppArgb));
            return l画像.Count - 1;
        }

        private static int I画像描画(int x, int y, Image 画像)
        {
            if (fアルファ >= 1f)
            {
                g裏画面.DrawImage(画像, x, y, 画像.Width, 画像.Height);
            }
            else
            {
                ColorMatrix cm = new ColorMatrix();
                cm.Matrix33 = fアルファ;
                using (ImageAttributes ia = new ImageAttributes())
                {
                    ia.SetColorMatrix(cm);
                    g裏画面.DrawImage(画像, new Rectangle(x, y, 画像.Width, 画像.Height), 0, 0, 画像.Width, 画像.Height, GraphicsUnit.Pixel, ia);
                }
            }
            return 0;
        }

        public static int DrawGraph(int x, int y, int GrHandle, int TransFlag)
        {
            // TransFlag is ignored here and images always keep their own alpha channel, unlike
            // DxLib, where the flag turns transparency on or off.
            if (GrHandle < 0 || GrHandle >= l画像.Count)
            {
                return -1;
            }
            return I画像描画(x, y, l画像[GrHandle]);
        }

        public static int DrawTurnGraph(int x, int y, int GrHandle, int TransFlag)
        {
            if (GrHandle < 0 || GrHandle >= l画像.Count)
            {
                return -1;
            }
            if (!d反転画像.ContainsKey(GrHandle))
            {
                Image i反転 = new Bitmap(l画像[GrHandle]);
                i反転.RotateFlip(RotateFlipType.RotateNoneFlipX);
                d反転画像[GrHandle] = i反転;
            }
            return I画像描画(x, y, d反転画像[GrHandle]);
        }

        public static int DrawBox(int x1, int y1, int x2, int y2, int Color, int FillFlag)
        {
            using (SolidBrush b = new SolidBrush(C色(Color)))
            using (Pen p = new Pen(C色(Color)))
            {
                if (FillFlag != 0)
                {
                    g裏画面.FillRectangle(b, x1, y1, x2 - x1, y2 - y1);
                }
                else
                {
                    g裏画面.DrawRectangle(p, x1, y1, x2 - x1 - 1, y2 - y1 - 1);
                }
            }
            return 0;
        }

        public static int DrawCircle(int x, int y, int r, int Color, int FillFlag)
        {
            using (SolidBrush b = new SolidBrush(C色(Color)))
            using (Pen p = new Pen(C色(Color)))
            {
                if (FillFlag != 0)
                {
                    g裏画面.FillEllipse(b, x - r, y - r, r * 2, r * 2);
                }
                else
                {
                    g裏画面.DrawEllipse(p, x - r, y - r, r * 2, r * 2);
                }
            }
            return 0;
        }

        //---文字---//
        public static int ChangeFont(string FontName)
        {
            sフォント名 = FontName;
            fフォント = null;
            return 0;
        }

        public static int SetFontSize(int FontSize)
        {
            iフォントサイズ = FontSize;
            fフォント = null;
            return 0;
        }

        public static int DrawString(int x, int y, string String, int Color)
        {
            if (fフォント == null)
            {
                // 指定のフォントが無ければ、入っている日本語フォントで代用
                fフォント = new Font(sフォント名, iフォントサイズ, GraphicsUnit.Pixel);
                if (fフォント.Name != sフォント名)
                {
                    fフォント = new Font("IPAGothic", iフォントサイズ, GraphicsUnit.Pixel);
                }
            }
            using (SolidBrush b = new SolidBrush(C色(Color)))
            {
                g裏画面.DrawString(String, fフォント, b, x, y, StringFormat.GenericTypographic);
            }
            return 0;
        }

        //---入力---//
        public static int GetJoypadInputState(int InputType)
        {
            // InputType is ignored, and only the arrow keys, Z and X on the keyboard are read.
            int i入力 = 0;
            if (h押下キー.Contains(Keys.Down)) i入力 |= PAD_INPUT_DOWN;
            if (h押下キー.Contains(Keys.Left)) i入力 |= PAD_INPUT_LEFT;
            if (h押下キー.Contains(Keys.Right)) i入力 |= PAD_INPUT_RIGHT;
            if (h押下キー.Contains(Keys.Up)) i入力 |= PAD_INPUT_UP;
            if (h押下キー.Contains(Keys.Z)) i入力 |= PAD_INPUT_A;
            if (h押下キー.Contains(Keys.X)) i入力 |= PAD_INPUT_B;
            return i入力;
        }

        public static int CheckHitKey(int KeyCode)
        {
            // Only KEY_INPUT_ESCAPE is recognised and any other key code gives 0, whereas DxLib
            // checks whichever key the code names.
            return (KeyCode == KEY_INPUT_ESCAPE && h押下キー.Contains(Keys.Escape)) ? 1 : 0;
        }

        //---時間・乱数---//
        public static int GetNowCount()
        {
            return Environment.TickCount;
        }

        public static int WaitTimer(int WaitTime)
        {
            int i開始 = Environment.TickCount;
            while (Environment.TickCount - i開始 < WaitTime && ProcessMessage() == 0)
            {
                System.Threading.Thread.Sleep(1);
            }
            return 0;
        }

        public static int GetRand(int RandMax)
        {
            return r乱数.Next(RandMax + 1);
        }

        //---サウンド（音の出る装置が無いので何も再生しない）---//
        public static int LoadSoundMem(string FileName)
        {
            // Sounds are never loaded or played, and each sound call returns -1, the DxLib error
            // value.
            return -1;
        }

        public static int PlaySoundMem(int SoundHandle, int PlayType)
        {
            return -1;
        }

        public static int StopSoundMem(int SoundHandle)
        {
            return -1;
        }
    }
}
