/*
 * Text drawing object. It draws Text in Color with theFont, either as one string framed by a red
 * DrawRect sized to the measured text, or split into lines at '\n' and stepped down by the font
 * size plus lineBreakHeight. The multi-line paths record in LastX/LastY the point just after the
 * last line, at the top of that line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace LormeVik.WallPaperForm {

	public class DrawText : DrawObject
	{
		DrawRect drawRect;
		Font font;
		string text;
		System.Drawing.SizeF sf;
		public TextBox textBox1;
		int lastX;
		int lastY;
		int lineBreakHeight;

		public DrawText()
		{	StartX=0;
			StartY=0;
			EndX=1;
			EndY=1;
			Text="";
			// Extra vertical gap in pixels between lines, added to the font size to get the line
			// step.
			lineBreakHeight =8;
			this.Initialize();
			drawRect=new DrawRect();
			drawRect.Color=Color.Red;
			textBox1 =new TextBox();
			try{
				System.IO.Stream cursorStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.WallPaperPanel.TextToolCursor.cur");
				this.Cursor=new Cursor(cursorStream);
			}
			catch(Exception e)
			{
				// A failed cursor load is logged and shown to the user in a message box;
				// construction then goes on without a cursor.
				Library.Common.log(e.ToString());
				MessageBox.Show(e.ToString());
			}
		}

		public Font theFont
		{
			get	{ return font; }
			set { font = value; }
		}
		
		public string Text {
			get	{ return text; }
			set { text = value; }
		}

		public int LastX 
		{
			get	{ return lastX; }
			set { lastX = value; }
		}

		public int LastY 
		{
			get	{ return lastY; }
			set { lastY = value; }
		}

		public  override void Draw(Graphics g)
		{	sf=g.MeasureString(Text,theFont);
			g.DrawString(Text,theFont,new SolidBrush(this.Color),new Point(StartX,StartY));
			drawRect.StartX=StartX;
			drawRect.StartY=StartY;
			// The frame is sized from the measured text, rounded up, so it encloses the whole
			// string.
			drawRect.EndX =drawRect.StartX +System.Drawing.Size.Ceiling(sf).Width;
			drawRect.EndY =drawRect.StartY+System.Drawing.Size.Ceiling(sf).Height;
			drawRect.PenWidth=1;
			drawRect.DrawRectangle(g);
		}

		/// <summary>
		/// Draws the text at an explicit position with a new font of drawFontSize in the family and
		/// style of theFont. Line i is placed at ptStartY + i*(size+8); at size 12, for example,
		/// lines sit at 0, 20, 40 below the start.
		/// </summary>
		public void Draw(Graphics g,int ptStartX,int ptStartY,int drawFontSize)
		{	
			System.Collections.ArrayList list=new ArrayList();
			list.AddRange(Text.Split("\n".ToCharArray()));
			Font drawFont=new Font(this.theFont.FontFamily,(float)drawFontSize,this.theFont.Style);
			int i=0;
			for (;i<list.Count;i++)
			{
				System.Console.WriteLine(list[i].ToString());
				sf=g.MeasureString(list[i].ToString(),drawFont);
				g.DrawString(list[i].ToString(),drawFont,new SolidBrush(this.Color),new Point(ptStartX, (int)(ptStartY+i*(drawFont.Size+this.lineBreakHeight))));
			}
			// sf holds the measure of the last line only; Split always returns at least one
			// element, so sf is set even for empty text.
			this.lastX =(int)(ptStartX+sf.Width -2);
			this.lastY=(int)(ptStartY+(i-1)*(drawFont.Size+this.lineBreakHeight)) ;
		}

		/// <summary>
		/// Same line layout as the sized Draw overload, but at Start and with theFont itself.
		/// </summary>
		public void DrawToGraphics(Graphics g)
		{	
			System.Collections.ArrayList list=new ArrayList();
			list.AddRange(Text.Split("\n".ToCharArray()));
			int i=0;
			for (;i<list.Count;i++)
			{
				System.Console.WriteLine(list[i].ToString());
				sf=g.MeasureString(list[i].ToString(),this.theFont);
				g.DrawString(list[i].ToString(),this.theFont,new SolidBrush(this.Color),new Point(StartX, (int)(StartY+i*(this.theFont.Size+this.lineBreakHeight))));
			}
			
			this.lastX =(int)(StartX+sf.Width-2);
			this.lastY=(int)(StartY+(i-1)*(this.theFont.Size +this.lineBreakHeight)) ;
		}
	}	// class DrawText

}	// namespace
