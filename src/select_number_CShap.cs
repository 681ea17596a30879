/*
 * Shows one digit by shifting the main texture offset of this object's material. SetNumber stores
 * the digit and hides the renderer for -1, and ADD_Number and Subtract_Number step it. Each frame,
 * Update clamps the value into 0..9 and turns it into an x offset, with offset_y kept for y.
 */
using UnityEngine;

public class select_number_CShap : MonoBehaviour {
    //表示したい数字
    public int number;
    
    //縦位置
    public float offset_y;

    //ループ時間
    private float loop_time;

    //最大数
    private int MAX_NUMBER = 9;
    
    //最小数
    private int MIN_NUMBER = 0;
    
    //スクロールスピード
    private float scroll_speed = 1.0f;
    
    //現在のオフセットの位置
    private Vector2 current_offset;
    
    //現在使用中のマテリアル
    private Material current_material;

    //古い数字
    private int old_number = -1;

    //scroll_offsetの横位置(1マスあたりのスクロール量)
    private float scroll_offset = 0.53125f;

    //画像切り替えまでの時間
    private float switch_scroll_time;

    // Use this for initialization
    void Start () {
        // Start must run before Update, which writes the offset into this material.
        current_material = this.renderer.material;
        current_offset = new Vector2(0.53125f, offset_y);
    }

    //ループタイムをセット
    public void SetLoopTime(float _time)
    {
        loop_time = _time;
    }

    //数字をセットする
    public void SetNumber(int _number)
    {
        //マイナスの時は表示しない
        if(_number == -1) {
            this.renderer.enabled = false;
        } else {
            this.renderer.enabled = true;
        }
        this.number = _number;
    }

    //数字を＋１する
    public void ADD_Number()
    {
        this.number++;
    }
    
    //数字を－１する
    public void Subtract_Number()
    {
        this.number--;
    }

    // Update is called once per frame
    void Update () {

        // Clamping turns a stored -1 into 0, but the renderer disabled by SetNumber keeps it
        // hidden.
        if(number > MAX_NUMBER) {
            number = MAX_NUMBER;
        } else if(number < MIN_NUMBER) {
            number = MIN_NUMBER;
        }

        // Worked example: 0 gives 0.53125, 3 gives 0.625, 9 gives 0.8125.
        scroll_offset = (number * 0.03125f) + 0.53125f ;
        old_number = number;
        this.current_offset.x = this.scroll_offset;

        current_material.SetTextureOffset("_MainTex", current_offset);
    }
}
