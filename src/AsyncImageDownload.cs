using UnityEngine;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// 异步加载头像: loads the image at a URL into a UITexture. Web images are downloaded in the
/// background and cached under persistentDataPath/ImageCache; local paths are read directly.
/// </summary>
public class AsyncImageDownload : MonoBehaviour {

    public static AsyncImageDownload Instance;

    private static HttpClient client;

    /// <summary>
    /// Creates the loader once; it lives across scenes.
    /// </summary>
    public static void CreateSingleton()
    {
        if (Instance != null)
        {
            return;
        }
        GameObject obj = new GameObject("AsyncImageDownload");
        Instance = obj.AddComponent<AsyncImageDownload>();
        DontDestroyOnLoad(obj);
    }

    /// <summary>
    /// Loads url into texture.mainTexture; an empty or "null" url is skipped, and a failure is
    /// logged and leaves the texture as it was.
    /// </summary>
    public void LoadingTexture(string url, UITexture texture)
    {
        if (string.IsNullOrEmpty(url) || url == "null")
        {
            return;
        }
        StartCoroutine(Loading(url, texture));
    }

    private IEnumerator Loading(string url, UITexture texture)
    {
        string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
        if (url.StartsWith("http://") || url.StartsWith("https://"))
        {
            path = GetCachePath(url);
            if (!File.Exists(path))
            {
                if (client == null)
                {
                    client = new HttpClient();
                }
                // 后台下载, 每帧检查是否完成
                Task<byte[]> task = client.GetByteArrayAsync(url);
                while (!task.IsCompleted)
                {
                    yield return null;
                }
                if (task.IsFaulted || task.IsCanceled)
                {
                    Debug.Log("Image download failed: " + url + " " + task.Exception);
                    yield break;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, task.Result);
            }
        }

        if (!File.Exists(path))
        {
            Debug.Log("Image not found: " + url);
            yield break;
        }
        Texture2D image = new Texture2D(2, 2);
        if (image.LoadImage(File.ReadAllBytes(path)))
        {
            // 加载完成前界面可能已经销毁
            if (texture != null)
            {
                texture.mainTexture = image;
            }
        }
        else
        {
            Debug.Log("Image could not be read: " + url);
        }
    }

    //缓存文件名: URL的MD5
    private string GetCachePath(string url)
    {
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(url));
        return Application.persistentDataPath + "/ImageCache/" + System.BitConverter.ToString(hash).Replace("-", string.Empty);
    }
}
