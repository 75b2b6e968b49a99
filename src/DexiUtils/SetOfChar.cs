namespace DexiUtils
{
	public partial class SetOfChar {
		public void Include(char aChar) {
			if (!this.Contains(aChar)) this.fChars = this.fChars + aChar;
		}

		// removes every occurrence, as a string given to the constructor may repeat characters
		public void Exclude(char aChar) {
			this.fChars = this.fChars.Replace(aChar.ToString(), "");
		}
	}
}
