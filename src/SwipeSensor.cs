/*
 * Turns a drag on a car of this sensor's colour into a lane change request. The sensor acts only
 * while the game is unpaused and tuto_complete is false. On each frame with a touch or a held
 * mouse button, it casts at the pointer. If the cast hits a car tagged car_color that is not
 * moving, the first such frame records the start point. Once the pointer has moved 10 pixels
 * sideways, the car's line_swipe gets 1 for left or 2 for right. A release re-enables every car's
 * collider and clears the press state, so each press sends at most one swipe.
 */
using UnityEngine;


public class SwipeSensor : MonoBehaviour
{
    private enum swipe_direction//스와이프 방향
    {
        left,
        right
    };
    /// <summary>
    /// Set on the first frame a car is pressed, so start_touch_position is captured once per press.
    /// </summary>
    bool touching_check;
    /// <summary>
    /// Set once a swipe has been sent and cleared only on release, so dragging further in the same
    /// press sends nothing more.
    /// </summary>
    bool swipe;
    Camera main_camera;
    GameObject touching_object;

    swipe_direction direction;

    Vector2 touch_position_v2;
    Vector3 touch_position_v3;
    Vector2 touch_position_v2_;
    Vector3 touch_position_v3_;
    /// <summary>
    /// Start point in screen pixels, compared with later pointer positions.
    /// </summary>
    Vector3 start_touch_position;
    Vector3 start_mouse_position;
    public GameObject red_car;
    public GameObject yellow_car;
    public GameObject green_car;
    public GameObject blue_car;
    /// <summary>
    /// Compared with the tag of the hit collider, so it must match the tag on this colour's car.
    /// </summary>
    public string car_color;//현재 센서가 부착된 차의 색

    void Start()
    {
        main_camera = Camera.main;
    }

    void Update()
    {
        // While paused, neither presses nor releases are handled, so the press state is kept
        // across the pause.
        if (!GameMgr.instance.timescale_state)
        {
            if (Input.GetMouseButton(0) || Input.touchCount >= 1)
            {
                if (!GameMgr.instance.tuto_complete)
                {
                    touch_sensor();
                }
            }
            else
            {
                // On release, every car's collider is switched back on before the next press.
                car_sensor_on();
                touching_check = false;
                swipe = false;
                touching_object = null;
            }
        }
    }
    void touch_sensor()
    {
        // With no touches, the held mouse button gives the position.
        touch_position_v2 = Input.touchCount >= 1 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
        touch_position_v3 = new Vector3(touch_position_v2.x, touch_position_v2.y, 0f);//Screen을 World로 바꿔줘야해서 Vector3로 Vector2 변환후 이용

        Ray my_ray = main_camera.ScreenPointToRay(touch_position_v3);
        // The ray from the camera only gates the check below, while this zero-length cast at the
        // pointer's world point supplies the collider that is read.
        RaycastHit2D hit_saved_data = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch_position_v3), Vector2.zero);//시점에 있다 추측되는 오브젝트정보 저장
        if (Physics2D.Raycast(my_ray.origin, my_ray.direction, 1000f))
        {
            if (hit_saved_data.collider.tag == car_color)
            {
                touching_object = hit_saved_data.collider.gameObject;
                // A car that is already changing lane is ignored, so a press on it neither records
                // a start point nor sends a swipe.
                if (touching_object.GetComponent<CarCtrl>().now_moving == false)
                {
                    other_car_sensor_off();//더블터치 방지 다른 차들의 센서 꺼주기
                    if (!touching_check)
                    {
                        touching_check = true;
                        start_touch_position = touch_position_v3;//시작지점 체크
                    }
                    if (!swipe)//이전 스와이프 종료 안되었을 시 터치한 상태로 스와이프 시 계속 계산안함
                    {
                        // Needs at least 10 pixels of sideways travel from the start point, and
                        // vertical travel is ignored. Example: a start x of 200 and a current x of
                        // 213 give 13, which is a right swipe.
                        if (touch_position_v3.x - start_touch_position.x >= 10 || touch_position_v3.x - start_touch_position.x <= -10)
                        {
                            swipe = true;
                            if (touch_position_v3.x - start_touch_position.x >= 1)
                            {
                                direction = swipe_direction.right;
                            }
                            else if (touch_position_v3.x - start_touch_position.x <= -1)
                            {
                                direction = swipe_direction.left;
                            }
                            swipe_processing();
                        }
                    }
                }
            }
        }
    }
    void swipe_processing()
    {
        switch (direction)
        {
            case swipe_direction.left:
                {
                    left_swipe();
                    break;
                }
            case swipe_direction.right:
                {
                    right_swipe();
                    break;
                }
        }
    }
    void left_swipe()
    {
        touching_object.GetComponent<CarCtrl>().line_swipe(1);//왼쪽 스와이프
    }
    void right_swipe()
    {
        touching_object.GetComponent<CarCtrl>().line_swipe(2);//오른쪽 스와이프
    }
    /// <summary>
    /// With one touch or the mouse, turns off the box colliders of every car except the pressed
    /// one, so casts during this press can hit only that car. Green and blue may be missing, so
    /// they are checked for null. Two or more touches switch every collider back on.
    /// </summary>
    void other_car_sensor_off()
    {
        if (!GameMgr.instance.tutorial)
        {
            if (Input.touchCount <= 1)
            {
                if (touching_object == red_car)
                {
                    yellow_car.GetComponent<BoxCollider2D>().enabled = false;
                    if (green_car != null)
                    {
                        green_car.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    if (blue_car != null)
                    {
                        blue_car.GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                else if (touching_object == yellow_car)
                {
                    red_car.GetComponent<BoxCollider2D>().enabled = false;
                    if (green_car != null)
                    {
                        green_car.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    if (blue_car != null)
                    {
                        blue_car.GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                else if (touching_object == green_car)
                {
                    red_car.GetComponent<BoxCollider2D>().enabled = false;
                    yellow_car.GetComponent<BoxCollider2D>().enabled = false;
                    if (blue_car != null)
                    {
                        blue_car.GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                else if (touching_object == blue_car)
                {
                    red_car.GetComponent<BoxCollider2D>().enabled = false;
                    yellow_car.GetComponent<BoxCollider2D>().enabled = false;
                    if (green_car != null)
                    {
                        green_car.GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
            }
            else if (Input.touchCount >= 2)
            {
                car_sensor_on();
            }
        }
    }
    /// <summary>
    /// Does nothing during the tutorial, as other_car_sensor_off does, so the tutorial's collider
    /// states are left untouched.
    /// </summary>
    void car_sensor_on()
    {
        if (!GameMgr.instance.tutorial)
        {
            red_car.GetComponent<BoxCollider2D>().enabled = true;
            yellow_car.GetComponent<BoxCollider2D>().enabled = true;
            if (green_car != null)
            {
                green_car.GetComponent<BoxCollider2D>().enabled = true;
            }
            if (blue_car != null)
            {
                blue_car.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }
}
