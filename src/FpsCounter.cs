using UnityEngine;

/// <summary>
/// It shows the number of frames counted in each window just over one second long, toggled with F1.
/// </summary>
public class FpsCounter : MonoBehaviour
{
        /// <summary>
        ///    current frame count
        /// </summary>
        private int _frame;

        /// <summary>
        ///    last read frame time
        /// </summary>
        private double _frameStartTime = 0;

        /// <summary>
        ///    current fps
        /// </summary>
        private float _fps;

        /// <summary>
        ///    flag instructing the counter to display
        /// </summary>
        private bool _bIsShow;

        /// <summary>
        ///    start initializes the FPS counter
        /// </summary>
        void Start()
        {
                // Real time is used so that Time.timeScale and pausing do not affect the count.
                _frameStartTime = Time.realtimeSinceStartup;
                _bIsShow = true;
        }

        /// <summary>
        ///    update the frame count
        /// </summary>
        void Update()
        {
                _frame++;
        
                if (Time.realtimeSinceStartup - _frameStartTime > 1)// 1 second
                {
                        // The value is a whole frame count. For example, 61 frames in 1.01 seconds
                        // shows "FPS : 61.00".
                        _fps = _frame;
                        _frame = 0;
                        _frameStartTime = Time.realtimeSinceStartup;
                }

                if(Input.GetKeyDown(KeyCode.F1))
                {
                        if (_bIsShow)
                                _bIsShow = false;
                        else
                                _bIsShow = true;
                
                }
        }

        /// <summary>
        ///    draw the current fps
        /// </summary>
        void OnGUI()
        {
	        if (_bIsShow)
                        GUI.Label(new Rect(0, 0, 200, 20), "FPS : " + _fps.ToString("f2"));
        }
}
