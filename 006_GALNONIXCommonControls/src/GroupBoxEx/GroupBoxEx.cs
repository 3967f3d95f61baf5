/*
 * Draws a group box with a solid one-pixel border in a settable colour and the caption set into
 * its top edge. When visual styles are off, it uses the stock GroupBox painting instead. It
 * subscribes to the Paint event of every ancestor up the parent chain and keeps them in a list, so
 * the handlers can be removed when the parent changes or the control is disposed. Each ancestor
 * repaint causes a full Refresh of this box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;

namespace GALNONIX.CommonControls.GroupBoxEx {
  [ToolboxBitmap(typeof(GroupBox))]
	public sealed class GroupBoxEx : GroupBox {
		/// <summary>
		/// Used only on the visual-styles path; defaults to SystemColors.ControlDark.
		/// </summary>
		public Color BorderColor { get; set; }

		private readonly List<Control> subscribedAncestors = new List<Control>();

		[Localizable(true)]
		public GroupBoxEx() {
			BorderColor = SystemColors.ControlDark;

			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		protected override void OnPaint(PaintEventArgs e) {
			if(!Application.RenderWithVisualStyles) {
				base.OnPaint(e);
				return;
			}

			// NoPrefix measures an ampersand as a literal character, matching DrawString below,
			// which does not treat it as a mnemonic.
			var size = TextRenderer.MeasureText(Text, Font, Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
			var lineRect = ClientRectangle;
			// Lowering the top edge by half the text height runs the border through the middle of
			// the caption. For a 16 px caption, Y grows by 8 and Height shrinks by 8 + 1 = 9.
			lineRect.Y += size.Height / 2;
			lineRect.Height -= size.Height / 2 + 1;

			ControlPaint.DrawBorder(e.Graphics, lineRect, BorderColor, ButtonBorderStyle.Solid);

			// The caption box starts 7 px in from the left and is exactly the measured text size.
			// Filling it with BackColor erases the border segment behind the caption.
			var borderRect = ClientRectangle;
			borderRect.X += 7;
			borderRect.Width = size.Width;
			borderRect.Height = size.Height;

			var backgroundBrush = new SolidBrush(BackColor);
			e.Graphics.FillRectangle(backgroundBrush, borderRect);

			var stringFormat = new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near, FormatFlags = StringFormatFlags.NoWrap, Trimming = StringTrimming.None};

			// A disabled box draws its caption in ControlDark instead of ForeColor.
			var textBrush = Enabled ? new SolidBrush(ForeColor) : new SolidBrush(SystemColors.ControlDark);

			e.Graphics.DrawString(Text, Font, textBrush, borderRect, stringFormat);

			backgroundBrush.Dispose();
			textBrush.Dispose();
			stringFormat.Dispose();
		}

		protected override void OnParentChanged(System.EventArgs e) {
			base.OnParentChanged(e);

            // regester to parent to receive paint event
            // and always Refresh to avoid diplicate graph bug in scrolling
			foreach(var ancestor in subscribedAncestors) ancestor.Paint -= OnParentPaint;
			subscribedAncestors.Clear();
			for(var parent = Parent; parent != null; parent = parent.Parent) {
                if (parent != null) { parent.Paint += OnParentPaint; subscribedAncestors.Add(parent); }
            }
		}

		/// <summary>
		/// Refresh invalidates and repaints at once, so the box redraws after every ancestor paint.
		/// </summary>
		private void OnParentPaint(object sender, PaintEventArgs e) {
			Refresh();
		}

		protected override void Dispose(bool disposing) {
			if(disposing) {
				// Ancestors hold a reference to this handler, so it is removed on dispose.
				foreach(var ancestor in subscribedAncestors) ancestor.Paint -= OnParentPaint;
				subscribedAncestors.Clear();
			}
			base.Dispose(disposing);
		}
	}
}
