using MIVIREX.Memory;

namespace MIVIREX.CoreBaseTemp
{
	public static class Eval
	{

		///<summary>
		///Phương thức chính thực hiện phép tính theo chuỗi đầu vào. có 3 bước
		/// 1 chuyển cacs imply thành một dạng chuẩn cơ sở để xữ lý
		/// 2 đảo tham số 
		/// 3 cho trình dịch thực hiện phép tính
		///</summary>
		public static int evalString(string[] input, int nInput)
		{
			StaMemory.DisplayPS = false;

			string[] secondString = new string[(78 - 0 + 1)];
			int nSecond = 0;
			string[] thirdString = new string[(78 - 0 + 1)];
			int nThird = 0;
			string[] qString = new string[(78 - 0 + 1)];
			int nq = 0;

			Imply.convertToToken(input, nInput, ref secondString, ref nSecond);

			// động bộ hóa bộ nhớ eval
			char memType = '\0', MType = '\0';
			bool isAddtive = false;
			// A trailing M command is removed from the token count so it is not evaluated as part
			// of the expression.
			bool isMemory = StaMemory.memoryCheckM(secondString, nSecond, ref isAddtive);
			if (isMemory) nSecond -= 1;

			// A memory-store key suffix is detected before it is trimmed by the decrement below.
			bool isKeyMS = StaMemory.memoryCheckInputString(secondString, nSecond, ref memType);
			bool isMType = StaMemory.memoryCheckEqual(ref secondString, ref nSecond, ref MType);

			if (isKeyMS) nSecond--;

			// The converting stages alternate between the buffers secondString and thirdString, so
			// each step reads the previous step's output.
			Imply.fix1(secondString, nSecond, ref thirdString, ref nThird);

			Imply.compress(thirdString, nThird, ref secondString, ref nSecond);

			Imply.decompress(secondString, nSecond, ref thirdString, ref nThird);

			Imply.fix2(thirdString, nThird, ref qString, ref nq);

			InversionChar.inverseChar(qString, nq, ref secondString, ref nSecond);

			InversionChar.decompress2(secondString, nSecond, ref thirdString, ref nThird);

			int result = EvalCore.eval(ref thirdString, ref nThird);

			// Ans is updated before the memory stores, so they all receive the same result.
			StaMemory.Ans = result;

			// thiết lập bộ nhớ eval
			if (isKeyMS)
			{
				StaMemory.inputMemory(result, memType);
			}

			if (isMType)
			{
				StaMemory.inputMemory(result, MType);
			}

			if (isMemory)
			{
				// isAddtive chooses between adding the result to M or subtracting it from M.
				if (isAddtive)
					StaMemory.inputMemory(StaMemory.M + result, 'M');
				else
					StaMemory.inputMemory(StaMemory.M - result, 'M');
			}

			return result;
		}
	}

}
