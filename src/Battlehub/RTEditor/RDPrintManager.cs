/*
 * Switches the screen between its normal layout and a print preview, and frames the printable area
 * while the preview is on. SetPrintmode looks up the buttons, regions and print panel by name on
 * first use, caches them, then shows or hides each part. While the mode is active, OnGUI draws a
 * centered box sized by ComputeSelectionSize on every GUI pass. The screenshot button forwards to
 * RiggingPrintPanel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor {
    public class RDPrintManager : MonoBehaviour
    {
        private GameObject region2;
        private GameObject region3;
        private GameObject rootRegion;
        private RectTransform region3Rect;
        private Image region3Image;
        private Image rootRegionImage;

        private GameObject takeScreenshotButton;
        private GameObject closePrintPreviewButton;
        private bool printModeActive;
        private GameObject riggingPrintPanel;
        public GUIStyle guiStyle;

        public void SetPrintmode(bool _printModeActive)
        {
            printModeActive = _printModeActive;

            if(riggingPrintPanel == null)
            {
                riggingPrintPanel = GameObject.Find("RiggingPrintPanel");
            }

            // The listener is added only when the button is first found, so repeated calls do not
            // stack duplicate handlers. GameObject.Find sees only active objects, so these must be
            // active on the first call.
            if (takeScreenshotButton == null)
            {
                takeScreenshotButton = GameObject.Find("TakeScreenshotButton");
                takeScreenshotButton.GetComponent<Button>().onClick.AddListener(TakeScreenshot);
            }

            if(closePrintPreviewButton == null)
            {
                closePrintPreviewButton = GameObject.Find("ClosePrintPreviewButton");
                closePrintPreviewButton.GetComponent<Button>().onClick.AddListener(ClosePrintPreview);
            }

            if (region2 == null)
            {
                region2 = GameObject.Find("Region 2");
            }

            if (region3 == null)
            {
                region3 = GameObject.Find("Region 3");
                region3Image = region3.GetComponent<Image>();
                // The resized area is the second child of Region 3.
                region3Rect = region3.transform.GetChild(1).GetComponent<RectTransform>();
            }

            if (rootRegion == null)
            {
                rootRegion = GameObject.Find("Root Region");
                rootRegionImage = rootRegion.GetComponent<Image>();
            }

            // Only the Image components are toggled; the button GameObjects stay active.
            takeScreenshotButton.GetComponent<Image>().enabled = printModeActive;
            closePrintPreviewButton.GetComponent<Image>().enabled = printModeActive;
            this.region2.SetActive(!printModeActive);
            this.region3Rect.sizeDelta = printModeActive ? new Vector2(-2, 400) : new Vector2(-2, -2);
            this.region3Image.enabled = !printModeActive;
            this.rootRegionImage.enabled = !printModeActive;
        }

        private void TakeScreenshot()
        {
            // Passes this GameObject as the argument. DontRequireReceiver avoids an error when no
            // script on the panel has a TakeScreenshot method.
            riggingPrintPanel.SendMessage("TakeScreenshot", gameObject, SendMessageOptions.DontRequireReceiver);
        }

        private void ClosePrintPreview()
        {
            SetPrintmode(false);
        }

        void OnGUI()
        {
            if (printModeActive)
            {
                Vector3 rectSize = ComputeSelectionSize();
                // Integer division centers the box; GUI coordinates start at the top-left corner.
                Vector3 rectCorner1 = new Vector3(Screen.width / 2 - rectSize.x / 2, Screen.height / 2 - rectSize.y / 2, 0);

                GUI.Box(new Rect(rectCorner1.x, rectCorner1.y, rectSize.x, rectSize.y), "", guiStyle);
            }
        }

        private Vector3 ComputeSelectionSize() {
            float ratio = 0.8f;
            int screenWidth = Screen.width - 20;
            int screenHeight = Screen.height - 20;

            // Fits a 4:5 box inside a 10-pixel margin on each side. At 1920x1080 the space is
            // 1900x1060; 848 is not above 1900, so the box is 848x1060. At 600x1000 the space is
            // 580x980; 784 exceeds 580, so the box is 580x725.
            bool heightSmaller = (ratio * screenHeight) > screenWidth;

            int width = heightSmaller ? screenWidth : (int)(screenHeight * ratio);
            int height = heightSmaller ? (int)(screenWidth / ratio) : screenHeight;

            return new Vector3(width, height, 0);

        }
    }
}
