/*
 * Deploys a Texture2D by encoding it to PNG and writing the bytes under the asset's name in
 * folder_path, polling each frame until the write ends.
 */
using System.Collections;
using UnityEngine;

public class TextureDeployer : AssetDeployerBase<Texture2D>
{
    protected override IEnumerator DeployProcess(Texture2D asset, string folder_path)
    {
        byte[] encoded = asset.EncodeToPNG();
        ThreadFile task = thread_file_ctrl.FileWriteBytes(folder_path, asset.name, encoded);
        while (!task.is_end)
        {
            yield return null;
        }
    }
}
