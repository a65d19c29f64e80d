[
	{"Name": "Page01", "Chapter": 1, "Lite": 1, "Version": 1},
	{"Name": "Page02", "Chapter": 1, "Lite": 0, "Version": 1},
	{"Name": "Page03", "Chapter": 1, "Lite": 1, "Version": 2},
	{"Name": "Page04", "Chapter": 2, "Lite": 1, "Version": 1},
	{"Name": "Page05", "Chapter": 2, "Lite": 0, "Version": 1},
	{"Name": "Vid01", "Chapter": 4, "Lite": 1, "Version": 1}
]
