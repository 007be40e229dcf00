/*
 * Builds storage paths and a server environment name, and wraps System.IO for directory checks and
 * for reading, writing and deleting files. Text files pass through EncryptionMethods.Encryption:
 * Write.TextName stores the Base64 of key-XORed UTF-8 text, and Read.TextName decodes it. Files
 * read as text must therefore have been written that way. The Delete helpers empty directories
 * bottom-up and reset file attributes before removing anything.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class UtilityIO{
	
	/// <summary>
	/// 動画パスの取得
	/// </summary>
	public static string getMoviePath(){
		return Application.persistentDataPath + "/data/";
	}

    //check環境か検証環境か見てサーバのリソース取得パスを切り替えする
    public static string getServerAccess(string in_app_version)
    {
        string server     = string.Empty;                   //サーバを切り替えて保存

        //バージョンの第一、第二引数にて切り替えます
        string[] app_version_split = in_app_version.Split('.');

        // Major 0 picks by minor: 0 or 1 gives develop, 2 gives check, 3 gives test, anything else
        // check. Any other major gives staging, so "0.3.1" is test and "2.0.0" is staging. A
        // major-0 version needs a minor part, or the index throws.
        if (app_version_split[0] == "0")
        {
            //大文字英字M.m.pにおいて、Mを規定
            //開発環境
            if (app_version_split[1] == "0")
            {
                server   = "develop";
            }
            else if (app_version_split[1] == "1")
            {
                server = "develop";
            }
            // 審査用
            else if (app_version_split[1] == "2")
            {
				//正式審査用（check用）
				server	= "check";
            }
            // テスト用
            else if (app_version_split[1] == "3")
            {
                server = "test";
            }
            else
            {
                server = "check";
            }
        }
        else
        {
            //リリースサーバアクセス用
            server = "staging";
        }

        return server;
    }

    public static string getServerPlatform()
    {
        string server_platform = string.Empty;
        server_platform += "Android_Compressed/";
        return server_platform;
    }

    /// <summary>
    /// ローカルパスの取得
    /// </summary>
    public static string getLocalPath(){

		string path = string.Empty;
		path = path + Application.temporaryCachePath + "/";

		return path;

	}

	//管理データのセーブパス取得
	public static string getSavePath()
	{
		string path = string.Empty;
		path = path + Application.persistentDataPath + "/";
		
		return path;
		
	}
	
	//テクスチャなどが展開されるパス取得
	public static string getDeployedAssetsPath()
	{
		string path   = Application.temporaryCachePath;
		return path + "/local_assets/";
	}

    /// <summary>
    /// ローカルパスのプラットフォーム取得
    /// </summary>
    public static string getLocalPlatform(){

		string path = string.Empty;
		path += "Android_Compressed/";
		
		return path;
		
	}
	
	//ディレクトリ操作///////
	/// <summary>
	/// 指定したパスがあるかどうかを調べる
	/// </summary>
	public class Directory{

		/// <summary>
		/// 存在するかを調べる
		/// </summary>
		public static bool IsExists(string in_path){
			bool result = System.IO.Directory.Exists(in_path);
			return result;
		}

		/// <summary>
		/// ディレクトリを作成する
		/// </summary>
		public static void Create(string in_path){
			// Creates any missing parent folders and does nothing if the folder already exists.
			System.IO.Directory.CreateDirectory(in_path);
		}

	}

	/// <summary>
	///　ファイルへアクセスする
	/// </summary>
	public class File{

		/// <summary>
		/// 存在するかを調べる
		/// </summary>
		public static bool IsExists(string in_file_path){

			bool result = true;
			if( !System.IO.File.Exists(in_file_path) ){
				result = false;
			}

			return result;
		}




		/// <summary>
		///　ファイルOpenのクラス
		/// </summary>
		public class Read{

			/// <summary>
			///　指定したファイルのテキストデータを読み込む
			/// </summary>
			public static string Text( string in_path, string in_name, string in_code = "utf-8"){
				// in_path is joined by concatenation, so it must end with a separator.
				return TextName( in_path + in_name, in_code );
			}

			/// <summary>
			///　指定したファイルのテキストデータを読み込む
			/// </summary>
			public static string TextName(string in_name, string in_code = "utf-8"){

				// A missing file gives an empty string, not an error.
				if (!File.IsExists( in_name ) ){
					return string.Empty;
				}

				System.IO.FileStream fileStream = new System.IO.FileStream( in_name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.IO.StreamReader streamReader = new System.IO.StreamReader(fileStream, System.Text.Encoding.GetEncoding(in_code) );

                string returnStr = streamReader.ReadToEnd();
                // The file holds Base64 text, which DecryptString turns back into the original
                // text. Content that is not Base64 throws FormatException.
                string decryStr = EncryptionMethods.Encryption.DecryptString(returnStr);

                fileStream.Dispose();
				fileStream.Close();
				//fileStreamが解放されたことを明確に
				fileStream = null;
				
                return decryStr;
            }

			//指定したファイルを依存配列にて返す
			public static byte[] Binary(string in_path, string in_name){
				
				// A missing file gives null; otherwise the whole file is read into one array.
				if (!File.IsExists( in_path + in_name ) ){
					return null;
				}
				
				System.IO.FileStream fileStream = new System.IO.FileStream( in_path + in_name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.IO.BinaryReader binaryReader = new BinaryReader(fileStream);
				
				byte[] in_bytes = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
				
				fileStream.Dispose();
				fileStream.Close();
				//fileStreamが解放されたことを明確に
				fileStream = null;
				
				return in_bytes;
			}

		}

		/// <summary>
		/// ファイル書き込みクラス
		/// </summary>
		public class Write{
			/// <summary>
			///　指定したファイルにテキストデータを書き込む
			/// </summary>
			public static void Text( string in_path, string in_name, string in_text){
				TextName( in_path + in_name, in_text);
			}

			/// <summary>
			///　指定したファイルにテキストデータを書き込む
			/// </summary>
			public static void TextName(string in_name, string in_text){

				//指定したパスに木端がある場合は作成する
				int slash_pos = in_name.LastIndexOf("/");
				// Cuts the name at the last '/' to find the folder to create. A name with no '/'
				// makes LastIndexOf return -1, and Remove then throws.
				string path = in_name.Remove( slash_pos, (in_name.Length - slash_pos) );

				if (!Directory.IsExists( path ) ){
					System.IO.Directory.CreateDirectory( path );
				}

				//BOM付きにする
				System.Text.Encoding encoding = new System.Text.UTF8Encoding(true, true);

				// UTF-8 with a BOM that throws on invalid characters; append is false, so any
				// existing file is replaced.
				System.IO.StreamWriter streamWriter = new System.IO.StreamWriter( in_name, false, encoding );

                //暗号化もつける
                string writeString = EncryptionMethods.Encryption.EncryptString( in_text );

                streamWriter.Write(writeString);

                streamWriter.Flush();

                streamWriter.Dispose();
                streamWriter.Close();
                //streamWriterが解放されたことを明確に
                streamWriter = null;

            }

			//依存配列をファイルに格納
			public static void Binary(string in_path, string in_name, byte[] in_bytes)
			{
				if (!Directory.IsExists( in_path ) ){
					System.IO.Directory.CreateDirectory( in_path );
				}

				// FileMode.Create truncates an existing file. Only in_path is created, so in_name
				// must not add missing subfolders.
				System.IO.FileStream fileStream = new System.IO.FileStream( in_path + in_name,System.IO.FileMode.Create, System.IO.FileAccess.Write );
				BinaryWriter binaryWriter = new BinaryWriter( fileStream );
				
				binaryWriter.Write( in_bytes );
				
				binaryWriter.Flush();
				binaryWriter.Close();
				//binaryWriterが解放されたことを明確に
				binaryWriter = null;

				fileStream.Dispose();
				fileStream.Close();
				//fileStreamが解放されたことを明確に
				fileStream = null;
			}
		}
	}
	
	public class Delete{

		/// <summary>
		/// 指定したディレクトリを削除する
		/// </summary>
		public static void Directory(string in_path, bool is_self = true)
		{

			// Missing paths are ignored. Subfolders are emptied and removed first, then files, so
			// the final non-recursive delete meets an empty folder. With is_self false, in_path is
			// emptied but kept.
			if(!UtilityIO.Directory.IsExists(in_path))
			{
				return;
			}

			//子ディレクトリ処理
			string[] child_dirs = System.IO.Directory.GetDirectories(in_path);
			foreach(string target in child_dirs)
			{
				Directory(target, true);
			}

			//ファイルを消します
			string [] file_list = System.IO.Directory.GetFiles(in_path);
			foreach(string target in file_list)
			{
				File(target);
			}

			//自ディレクトリも消す
			if(is_self)
			{
				System.IO.Directory.Delete(in_path, false);
			}
		}

		/// <summary>
		/// 一つのファイルを削除する
		/// </summary>
		public static void File(string in_file_path)
		{
			if(System.IO.File.Exists(in_file_path))
			{
				// Resetting attributes first lets read-only files be deleted.
				System.IO.File.SetAttributes(in_file_path, System.IO.FileAttributes.Normal);
				System.IO.File.Delete(in_file_path);
			}
		}
	}
}
