/*
 * Holds the product list and makes its first instance a singleton that persists across scenes.
 * Lookups by ProductName or by paycode return the first match, or null if there is none.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProductConfig : MonoBehaviour
{
	public List<ProductAttribute> productAttribute;//不同产品属性类

	public static ProductConfig Products;

	void Start()
	{
		// Later instances keep their own list but never replace Products.
		if (Products == null) {
			//dontDestory
			Products = this;
			DontDestroyOnLoad (gameObject);
			
			foreach (ProductAttribute pa in productAttribute)
				pa.JewelNum = pa.jewelNum;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// 根据ProductName获得产品属性
	/// </summary>
	public ProductAttribute this [ProductName pn] {
		get {
			return productAttribute.Find(item => item.ProductName == pn);
		}
	}

	/// <summary>
	/// 根据PayCode获得产品属性，主要用于购买成功的回调获得产品元素
	/// </summary>
	public ProductAttribute this [string payCode] {
		get {
			return productAttribute.Find(item => item.PayCode == payCode);
		}
	}
}
