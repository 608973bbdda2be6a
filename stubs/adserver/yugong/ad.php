{
    "activity_ad": 1,
    "down_ad": "http://ads.example/yugong/down_ad.png",
    "down_ad_url": "http://ads.example/yugong/down.html",
    "top_l_ad": "http://ads.example/yugong/top_l_ad.png",
    "top_l_ad_url": "http://ads.example/yugong/top_l.html",
    "top_r_ad": "http://ads.example/yugong/top_r_ad.png",
    "top_r_ad_url": "http://ads.example/yugong/top_r.html",
    "boutique_ad": "http://ads.example/yugong/boutique_ad.png",
    "boutique_ad_url": "http://ads.example/yugong/boutique.html"
}
