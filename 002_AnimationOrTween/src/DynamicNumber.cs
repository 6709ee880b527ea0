/*
 * Shows an integer as a row of digit objects, one for each decimal digit, laid out right to left
 * from a set position. Each digit loads a numbered material from Resources and goes onto a number
 * prefab instance, kept in a table under its digit index. When the number gets shorter, the
 * leftover digit objects are removed. Every digit gets the configured colour, scale, rotation and
 * tag, and dynamicNumberAllDestroy uses the tag to remove them all together.
 */
using System;
using UnityEngine;
using System.Collections;

public class DynamicNumber : MonoBehaviour {

    private Vector3 numberPosition;
    private Vector3 numberScale;
    private Vector3 numberQuaternion;
    private Color numberColor;
    private String numberTag;
    private Hashtable numberTable;


    public DynamicNumber(Vector3 position, Vector3 scale, Vector3 quaternion, Color color, string tag)
    {
        this.numberPosition = position;
        this.numberScale = scale;
        this.numberQuaternion = quaternion;
        this.numberColor = color;
        this.numberTag = tag;
        this.numberTable = new Hashtable();
    }

    public void setNumberPosition(Vector3 position)
    {
        this.numberPosition = position;
    }

    public void setNumberScalse(Vector3 scale)
    {
        this.numberScale = scale;
    }

//   投げたscoreを与えられたpositionから表示します。 
    public void dispDynamicNumber(int score){

        String numStr = score.ToString();

//      スコアの桁数。
        int numberLength = numStr.Length;
        
        for(int i = 0 ;i < numberLength; i++){
//          i番目にあたる数字。
            float numKeta = i;

            // Picks digit i counting from the right. For 472 with i=1: 472 % 100 = 72, and 72 / 10
            // = 7.2, which is floored to 7 when the material name is built.
            float value= (score% Mathf.Pow(10f, numKeta +1f)) /Mathf.Pow(10f, numKeta);

//          何番目の数字にあたるかを求め、マテリアルをそれにあたるマテリアルにする。
            Material numberMaterial = Resources.Load("Materials/DynamicNumber/number" + Mathf.Floor(value)) as Material;
            //色もあわせといて
            numberMaterial.color = this.numberColor;

            // Digit objects are made once per position and reused.
            GameObject pre = (GameObject)numberTable [i.ToString ()];
	

			if( pre == null)
			{
		          GameObject pre_number = Resources.Load("Prefab/number") as GameObject;

	         //    桁数が大きくなるにつれて、配置させるx座標を左にずらしていく
		            float pointX = this.numberPosition.x-(numberScale.x*10)*i;
	                pre =  Instantiate(pre_number, new Vector3(pointX, this.numberPosition.y, this.numberPosition.z), Quaternion.Euler(this.numberQuaternion)) as GameObject;
	                this.numberTable[i.ToString()] = pre;
		}

//          画像を反映させます。
            pre.renderer.material = numberMaterial;
            pre.transform.localScale = this.numberScale;
            pre.tag = this.numberTag;

        }
        // Digits past the new length are destroyed and dropped from the table; going from 472 to
        // 85, for example, removes the hundreds digit.
        for(int i = numberLength; numberTable.ContainsKey(i.ToString()); i++){
            Destroy((GameObject)numberTable[i.ToString()]);
            numberTable.Remove(i.ToString());
        }
    }

    public void dynamicNumberAllDestroy(string tag)
    {
        if(GameObject.FindGameObjectsWithTag(tag) != null)
        {
            GameObject[] numberObj = GameObject.FindGameObjectsWithTag(tag);
            for (int i = 0; i < numberObj.Length; i++)
            {
                Destroy(numberObj[i]);
            }
        }
    }
}
