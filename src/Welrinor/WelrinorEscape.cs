using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Hands the back key to the newest registered IEscape only, so it closes the top popup.
    /// </summary>
    public class WelrinorEscape : WelrinorSingleton<WelrinorEscape>
    {
        private WelrinorStack<IEscape> escapes = new WelrinorStack<IEscape>();

        public void Add(IEscape escape)
        {
            escapes.Remove(escape);
            escapes.Push(escape);
        }

        public void Remove(IEscape escape)
        {
            escapes.Remove(escape);
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !escapes.IsEmpty())
            {
                escapes.Peek().Escaped();
            }
        }
    }
}
