/*
 * Reads an image file on ThreadFileCtrl, polling each frame until the read ends, then decodes the
 * bytes into a new Texture2D and passes it to call_back. The path is getLocalPath() joined
 * directly to file_path, so file_path must carry any separator. ThreadFileCtrl is fetched from
 * GameSystem on first use.
 */
using System;
using System.Collections;
using UnityEngine;

public class LoadStreamingAssets
{
    private ThreadFileCtrl thread_file_ctrl_;

    public IEnumerator ReadTextureOnStreamingAssets(string file_path, string file_name, Action<Texture2D> call_back)
    {
        string path = UtilityIO.getLocalPath() + file_path;
        Texture2D texture = new Texture2D(1, 1);
        if (thread_file_ctrl_ == null)
        {
            thread_file_ctrl_ = GameSystem.instance.thread_file_ctrl;
        }
        var read_file_output = thread_file_ctrl_.FileReadBytes(path, file_name);
        while(!read_file_output.is_end)
        {
            yield return null;
        }

        var tex_bytes = new byte[read_file_output.bytes.Length];
        Buffer.BlockCopy(read_file_output.bytes, 0, tex_bytes, 0, read_file_output.bytes.Length);
        // LoadImage resizes the 1x1 texture to the decoded image's size.
        texture.LoadImage(tex_bytes);

        call_back(texture);
    }
}
