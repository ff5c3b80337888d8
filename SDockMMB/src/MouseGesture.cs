/*
 * Turns a series of screen points into a string of arrow characters that describes a mouse
 * gesture. Start clears the record and sets the reference point, Append is fed each later point,
 * and Stop appends a last point and clears the recording flag. Each point is measured against the
 * last accepted point, and repeats collapse, so moving right, right, then down yields "→↓".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

namespace SDockMMB
{
    class MouseGesture2
    {
        List<ArrowDirection> _arrows;
        Point _ptSrc = new Point();
        bool _nowRecording;
        StringBuilder _dire;

        public MouseGesture2()
        {
            this._dire = new StringBuilder();
        }
        public bool NowRecording
        {
            get { return _nowRecording; }
        }
        public void Start(Point screenPoint)
        {
            this._dire.Length = 0;
            this._nowRecording = true;
            this._ptSrc = screenPoint;
        }
        public void Stop(Point screenPoint)
        {
            this._nowRecording = false;
            this.Append(screenPoint);
        }
        public void Append(Point screenPoint)
        {
            int dx = Math.Abs(screenPoint.X - this._ptSrc.X);
            int dy = Math.Abs(screenPoint.Y - this._ptSrc.Y);
            // Moves under 32 pixels on both axes are ignored and the reference point is kept, so
            // small jitter adds up until it crosses the threshold; a tie between dx and dy counts
            // as vertical.
            if (dx < 32.0 && dy < 32.0)
            {
                return;
            }

            char ch = (char)0;
            // yoko
            if (dx > dy)
            {
                ch = screenPoint.X < this._ptSrc.X ? '←' : '→';
            }
            // tate
            else
            {
                ch = screenPoint.Y < this._ptSrc.Y ? '↑' : '↓';
            }
            // A direction is stored only when it differs from the last stored one, so a long
            // straight drag produces a single arrow.
            bool bMatch = this._dire.Length == 0 || this._dire[this._dire.Length - 1].Equals(ch) == false;
            if (bMatch)
            {
                this._dire.Append(ch);
            }
            this._ptSrc = screenPoint;
        }
        public StringBuilder Dire
        {
            get { return this._dire; }
        }
        public string Gesuture
        {
            get { return this._dire.ToString(); }
        }

        static double cosLim = Math.Cos(170);
    }
    public enum GestureDirection
    {
        Left,
        Up,
        Right,
        Down,
    }
}
