/*
 * Window with a title, a message and a closing-button label; InitWindow fills all three text
 * fields and labels the button "Ok" unless given other text.
 */
using TMPro;
using UnityEngine;

namespace CalsaLio.Windows.Windows
{
    public class InfoWindow : Window
    {
        [SerializeField] private TMP_Text titleText;
        [SerializeField] private TMP_Text messageText;

        [SerializeField] private TMP_Text closingButtonText;

        public void InitWindow(string title, string text, string buttonText = "Ok")
        {
            titleText.text = title;
            messageText.text = text;

            closingButtonText.text = buttonText;
        }
    }
}
