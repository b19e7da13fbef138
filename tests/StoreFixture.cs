using System;

namespace Tests
{
    /// <summary>
    /// Runs the key-value stub in-process on the port that App.config names.
    /// </summary>
    public class StoreFixture : IDisposable
    {
        private readonly KvStore.KvStore store = new KvStore.KvStore("http://localhost:5091/");

        public StoreFixture()
        {
            store.Start();
        }

        public void Dispose()
        {
            store.Stop();
        }
    }
}
