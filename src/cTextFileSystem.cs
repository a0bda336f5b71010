/*
 * Writes and reads small text files when keys are pressed, logging what it finds. Pressing r
 * parses a file of name@number lines and logs each part. Pressing t writes three strings to a
 * file, closes it, and reads it back as UTF-8 in 1024-byte chunks. Pressing w calls an empty
 * method. The static flag bUTF8 chooses the encoding used by WriteString, and ReadString builds
 * its text in the static m_Str.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class cTextFileSystem : MonoBehaviour {
	
	/// <summary>
	/// Chunk size for ReadString: a 3000-byte file is read as 1024, 1024 and 952 bytes.
	/// </summary>
	private const int MAX_BYTE = 1024;

	protected FileInfo m_FileInfo;
	protected StreamReader m_StreamReader;
	protected string m_Text = string.Empty;
	static string m_Str;

	static bool bUTF8 = true;

	void Start () {
	}
	
	void readFile(string strFileName) {
		if (File.Exists(strFileName) == false) {
			Debug.Log ("File Not Exist");
			return;
		}
		
		m_StreamReader = new StreamReader(strFileName, System.Text.Encoding.Default);
		
		bool bEnd = m_StreamReader.EndOfStream;
		char[] token = new char[] { '@' };
		
		try {
			parser( token );
			
			while(bEnd == false) {
				m_Text = m_StreamReader.ReadLine();
				if(m_Text == null) break;
				Debug.Log(m_Text);
				bEnd = m_StreamReader.EndOfStream;
			}
		} finally {
			// Closing in finally releases the file even when parser throws.
			m_StreamReader.Close();
		}
	}
	
	void writeFile(string strFileName) {
	}
	
	void parser( char[] token ) {
		string strMessage;
		while ((strMessage = m_StreamReader.ReadLine()) != null)
		{
			// Each line must hold '@' followed by an integer: "Bow@3" logs Bow then 3, while a
			// line without '@' splits into one element, so words[1] throws.
			string[] words = strMessage.Split(token);
			
			string Name = words[0];
			Debug.Log(Name);
			int index = int.Parse(words[1]);
			Debug.Log(index);
		}
	}

	void Update () {
		if(Input.GetKeyDown("r")) {
			readFile("ABCDE.txt");
		}

		if(Input.GetKeyDown("w")) {
			writeFile("ABCDE.txt");
		}

		if(Input.GetKeyDown("t")) {
			readFileStream("333.txt");
		}
	}

	
	
	
	public static void WriteString( string strVal, FileStream fs)
	{
		byte[] byteArray;
		
		if(bUTF8)
		{
			// The true flag only affects the preamble, and GetBytes never writes a byte-order
			// mark.
			byteArray = new UTF8Encoding(true).GetBytes(strVal);
		}
		else
		{
			byteArray = System.Text.Encoding.Default.GetBytes(strVal);
		}
		
		fs.Write(byteArray, 0, byteArray.Length);
	}


	public static void ReadString(string strFileName)
	{
		
		byte[] byteTemp = new byte[MAX_BYTE];
		
		FileStream file = File.OpenRead(strFileName);
		UTF8Encoding unicode = new UTF8Encoding(true);
		
		int nRead;
		// Reset here so text from an earlier call is not carried into this read.
		m_Str = string.Empty;
		while ((nRead = file.Read(byteTemp, 0, byteTemp.Length)) > 0)
		{
			// Each log shows all text read from this file so far.
			m_Str += unicode.GetString( byteTemp, 0, nRead );
			
			Debug.Log( m_Str );
		}
		file.Close();
	}



	void readFileStream(string strFileName)
	{
		
		// FileMode.Create empties an existing file, so the read afterwards sees only the strings
		// written below.
		FileStream fs = new FileStream(strFileName, FileMode.Create);
		
		fs.Seek(0, SeekOrigin.Begin);
		
		WriteString( "asdfasdf12312@!@##$^#$^/t\t\n", fs);
		WriteString( "한글문자 출력\n", fs );
		WriteString( "韓契價\n"			, fs );
		
		fs.Flush();
		fs.Close();
		
		ReadString(strFileName);
		
		
	}


	void createTest(string strFileName)
	{
	}
}
