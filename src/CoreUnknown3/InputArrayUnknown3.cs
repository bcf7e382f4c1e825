using System;
using System.Windows.Forms;


namespace MIVIREX.CoreUnknown3
{
	/// <summary>
	/// Summary description for DNODE.
	/// </summary>
	
	internal class DNODE
	{
		public string[]		member ;
		public Fraction		value;
		public int		total;
		public bool DisplayDo;
		public DNODE pPrev;
		public DNODE pNext;
		
		public DNODE()
		{
			pPrev = null;
			pNext = null;
		}
	}
		
	internal class DLIST
	{
		public DNODE pHead;
		public DNODE pTail;

		public DLIST()
		{
			pHead = null;
			pTail = null;
		}
	}
	
	/// <summary>
	/// Summary description for InputArrayUnknown3.
	/// </summary>
	internal class InputArrayUnknown3
	{
		public DLIST L;
		public DNODE curPointer;
		public int total;
		public event EventHandler OnChange;
		

		public InputArrayUnknown3()
		{
			total = 0;
			curPointer = null;
			L = new DLIST();
			L.pHead = null;
			L.pTail = null;
		}

		public void copyArrayString(ref string[] dest, string[] src, int n)
		{
			dest = new string[79];
			for (int i = 0; i < n; i++) dest[i] = src[i];
		}
		
		/// <summary>
		/// Appends at the tail and points the cursor at the new entry. Past 11 entries the oldest
		/// is dropped, so at most 11 are kept.
		/// </summary>
		public void add(string[] input, Fraction value, int n, bool displayDo) 
		{
			DNODE pInput = getNode(input, value, n, displayDo);
			if (pInput == null) return;
			if (L.pHead == null) 
			{
				L.pHead = pInput;
				L.pTail = L.pHead;
			} 
			else 
			{
				L.pTail.pNext = pInput;
				pInput.pPrev = L.pTail;
				L.pTail = pInput;
			}
			this.curPointer = pInput;
			
			this.total++;
			if (this.total > 11)
			{
				this.remove();
			}

			if (OnChange != null)
			{
				EventArgs eventArgs = new EventArgs();
				OnChange(this, eventArgs);
			}
		
		}

		public void remove()
		{
			if (L.pHead != null)  
			{
				L.pHead = L.pHead.pNext;
				L.pHead.pPrev = null;
				if (L.pHead == null) L.pTail = null;
			}
			this.total --; 
		}


		/// <summary>
		/// Copies the entry at the cursor into the out parameters. With no cursor the outputs are
		/// left unchanged.
		/// </summary>
		public void pop(ref string[] output, ref Fraction value, ref int total, ref bool DisplayDo)
		{
				
			if (this.curPointer == null) return;
			this.copyArrayString(ref output, this.curPointer.member, this.curPointer.total);
			value = this.curPointer.value;
			total = this.curPointer.total;
			DisplayDo = this.curPointer.DisplayDo;
		}

		/// <summary>
		/// The cursor becomes null when moved past the head; the caller must check for that before
		/// calling moveUp or moveDown again.
		/// </summary>
		public void moveUp()
		{
			this.curPointer = this.curPointer.pPrev;

			if (OnChange != null)
			{
				EventArgs eventArgs = new EventArgs();
				OnChange(this, eventArgs);
			}
		}
		
		public void moveDown()
		{
			this.curPointer = this.curPointer.pNext;
			if (OnChange != null)
			{
				EventArgs eventArgs = new EventArgs();
				OnChange(this, eventArgs);
			}
		}


		private DNODE getNode(string[] x, Fraction value, int n, bool displayDo) 
		{
			DNODE pInput = new DNODE();
			if (pInput == null) return null;
			this.copyArrayString(ref pInput.member, x, n);
			pInput.value = value;
			pInput.total = n;
			pInput.DisplayDo = displayDo;
			pInput.pPrev = null;
			pInput.pNext = null;
			return pInput;
		}
	}
}
