/*
 * At start, creates or overwrites test.txt in the working directory with binary data: the int 100,
 * the double 0.5 and a length-prefixed string.
 */
using UnityEngine;
using System.IO;

public class TextWriter : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		
	}
	void Start () {
		WriterTest();
	}
	
	void WriterTest () {
		var stream = new FileStream("test.txt",FileMode.Create,FileAccess.Write);          // 書き込み元         
		var writer = new BinaryWriter(stream);          // 文字コードコンバータを使う         
		writer.Write(100);          
		writer.Write(0.5);          
		writer.Write("test");                  
		writer.Close();      
	}
}
