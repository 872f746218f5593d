/*
 * Writes the given text to the Unity log, wrapped as Alert(text).
 */
using UnityEngine;

namespace VelteLix
{
    public class Alert
    {
        public Alert()
        {

        }
        public void showAlert(string value)
        {
            Debug.Log("Alert(" + value + ")");
        }
    }
}
