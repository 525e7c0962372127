// Stand-in for the Unity engine: UnityWebRequest, handed on to System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; } = string.Empty;
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone { get { return task.IsCompleted; } }
    }

    public class UnityWebRequest
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        /// <summary>
        /// All requests share one HttpClient with its default 100-second timeout, so a slow server
        /// ends as ConnectionError with the timeout message, whereas Unity's UnityWebRequest
        /// applies no timeout unless timeout is set.
        /// </summary>
        static readonly HttpClient cliente = new HttpClient();
        readonly Dictionary<string, string> cabeceras = new Dictionary<string, string>();

        public string url;
        public string method;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public Result result { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public void SetRequestHeader(string name, string value) { cabeceras[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            result = Result.InProgress;
            return new UnityWebRequestAsyncOperation { task = Enviar() };
        }

        async Task Enviar()
        {
            var pedido = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null) pedido.Content = new ByteArrayContent(uploadHandler.data);
            foreach (var c in cabeceras)
                if (c.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && pedido.Content != null)
                    pedido.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(c.Value);
                else
                    pedido.Headers.TryAddWithoutValidation(c.Key, c.Value);
            try
            {
                HttpResponseMessage respuesta = await cliente.SendAsync(pedido).ConfigureAwait(false);
                responseCode = (long)respuesta.StatusCode;
                if (downloadHandler != null) downloadHandler.text = await respuesta.Content.ReadAsStringAsync().ConfigureAwait(false);
                result = respuesta.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                if (result != Result.Success) error = "HTTP/1.1 " + responseCode + " " + respuesta.ReasonPhrase;
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
        }
    }
}
