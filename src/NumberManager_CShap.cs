/*
 * Shows an integer as a row of child digit displays, whose slots are collected by Start before the
 * public number is pushed into them. The int SetNumber, in SHOW state, writes one digit per slot
 * from the left or right end, hides the remaining slots with -1 and moves the optional M object;
 * in HIDE state it hides everything. The string overload right-aligns and pads with zeros.
 */
using UnityEngine;

public class NumberManager_CShap : MonoBehaviour {

    //表示する数字
    public int number;

    //表示方式(左から表示/右から表示)
    public Sort number_sort;
    
    //表示状態(出現/未出現)
    public State number_state;
    
    //表示する数字を管理している配列
    private select_number_CShap[] numScr; 

    public GameObject M;

    // Use this for initialization
    void Start () {

        //配列の初期化
        numScr = this.gameObject.GetComponentsInChildren<select_number_CShap>();

        SetNumber(number);



     }


    //数字を取得する
    private int GetNumber()
    {
        return this.number;
    }
    
    //数字を非表示にする
    public void hideNumber()
    {

        for(int i = 0; i < numScr.Length ; i++) {
            numScr[i].SetNumber(-1);
        }

        if(M != null) {
            M.renderer.enabled = false;
        }
    }

    //数字をセットする
    public void SetNumber(int _number)
    {
        this.number = _number;
        char[] _number_array = this.number.ToString().ToCharArray();
        int array_size = _number_array.Length;
        // A number with more digits than slots is ignored and the current display is left
        // unchanged.
        if(array_size > numScr.Length)
        {
            return;
        }
        
        if(this.number_state == State.SHOW)
        {
            int i = 0;
            for(; i < _number_array.Length ; i++)
            {
                if(this.number_sort == Sort.LEFT)
                {
                    numScr[i].SetNumber(int.Parse(_number_array[i].ToString()));
                }
                else if(this.number_sort == Sort.RIGHT)
                {
                    // RIGHT walks both arrays from their ends: with 5 slots and 305, slot 4 gets
                    // 5, slot 3 gets 0, slot 2 gets 3.
                    numScr[numScr.Length - 1 - i].SetNumber( int.Parse(_number_array[(array_size - 1)- i].ToString()) );
                }
            }


            if(M != null) {
                M.renderer.enabled = true;
                // i now equals the digit count, so M is placed that many fixed steps along local
                // x.
                M.transform.localPosition = new Vector3((4.71137f * i), 0, 0);
            }

            // Continues from i so the unused slots are hidden; in RIGHT mode these are the leading
            // slots from index 0.
            for(; i < numScr.Length ; i++)
            {
                if(this.number_sort == Sort.LEFT)
                {
                    numScr[i].SetNumber(-1);
                }
                else if(this.number_sort == Sort.RIGHT)
                {
                    numScr[numScr.Length - 1 - i].SetNumber(-1);
                }
            }
            
            
        }   
        else if(this.number_state == State.HIDE)
        {
            hideNumber();
        }
    }
    
    //数字をセットする
    public void SetNumber(string _number)
    {
        // Digits shown come from the raw characters, so "007" keeps its zeros on screen though
        // number becomes 7.
        this.number = int.Parse (_number);
        char[] _number_array = _number.ToCharArray();
        int array_size = _number_array.Length;
        if(array_size > numScr.Length)
        {
            return;
        }
        
        // Here unused slots show 0 instead of being hidden, and number_state and M are not
        // consulted.
        for(int i = 0 ; i < this.numScr.Length ; i++)
        {
            numScr[i].SetNumber(0);
        }
        
        for(int x = 0; x < _number_array.Length ; x++)
        {
            numScr[numScr.Length - 1 - x].SetNumber( int.Parse(_number_array[(array_size - 1)- x].ToString()) );
        }
    }


    public enum Sort {
        LEFT,
        RIGHT
    }
    
    public enum State {
        HIDE,
        SHOW
    }

}
