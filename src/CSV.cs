using System.Collections;
using System.IO;
using System.Text;
using Microsoft.VisualBasic.FileIO;

namespace SolvaTro
{
	/// <summary>
	/// CSV 情報を返す
	/// </summary>
	internal class CSV
	{
		/// <summary>
		/// 読み込む CSV
		/// </summary>
		private string file;

		/// <summary>
		/// 指定された CSV の情報をリストで返す
		/// </summary>
		/// <returns>各行のフィールド配列の ArrayList</returns>
		public ArrayList read ()
		{
			/* 作業ディレクトリ */
			Directory.SetCurrentDirectory (System.Windows.Forms.Application.StartupPath);

			/* 返り値 */
			ArrayList returnVal = new ArrayList();

			/* CSV 取り込み */
			if (File.Exists (this.file))
			{
				/* CSV 取り込み */
				using (TextFieldParser parser = new TextFieldParser (this.file, Encoding.GetEncoding ("Shift_JIS")))
				{
					/* 区切りを指定 */
					parser.TextFieldType = FieldType.Delimited;
					parser.SetDelimiters (",");

					/* 結果取得 */
					while (!parser.EndOfData)
					{
						// Rows keep whatever field count they have; callers check the count before
						// use.
						string[] record = parser.ReadFields ();
						returnVal.Add (record);
					}
				}
			}

			/* 返り値 */
			return returnVal;
		}

		/// <summary>
		/// CSV 参照ファイルを指定する
		/// </summary>
		/// <param name="file">CSV ファイル名</param>
		public CSV (string file)
		{
			this.file = file;
		}
	}
}
