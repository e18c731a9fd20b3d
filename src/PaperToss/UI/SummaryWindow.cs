/*
 * Info window whose OK button, close button and Escape key all close it the same way: play the
 * hide animation and raise SummaryWindowClosed.
 */
using CalsaLio.Windows;
using CalsaLio.Windows.Windows;
using PaperToss.Gameplay;
using UnityEngine;
using UnityEngine.Events;

namespace PaperToss.UI
{

    public class SummaryWindow : InfoWindow
    {

        [SerializeField] private CloseWindowButton closeButton;
        [SerializeField] private CloseWindowButton okButton;

        private void OnEnable()
        {
            okButton.OnClick    += OnCloseEvent;
            closeButton.OnClick += OnCloseEvent;
        }

        private void OnDisable()
        {
            okButton.OnClick    -= OnCloseEvent;
            closeButton.OnClick -= OnCloseEvent;
        }

        private void OnCloseEvent()
        {
            AnimateHide();
            GameEvents.SummaryWindowClosed.Invoke();
        }

        private void Update()
        {
            // Escape is polled every frame, but only while this component is enabled.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnCloseEvent();
            }
        }
    }
}
