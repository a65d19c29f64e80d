[
	{"Name": "Northside Readers Club", "President": "A. Reader", "City": "Detroit", "State": "MI", "Zip": "48201", "Country": "USA", "Latitude": "42.3314", "Longitude": "-83.0458"},
	{"Name": "The Great Lakes Regional Comic Book Readers Society", "President": "B. Page", "City": "Chicago", "State": "IL", "Zip": "60601", "Country": "USA", "Latitude": "41.8781", "Longitude": "-87.6298"},
	{"Name": "Harbour Front Fan Club", "President": "C. Panel", "City": "Toronto", "State": "", "Zip": "M5H 2N2", "Country": "Canada", "Latitude": "43.6532", "Longitude": "-79.3832"},
	{"Name": "Ferndale Fans", "President": "D. Inker", "City": "Ferndale", "State": "MI", "Zip": "48220", "Country": "USA", "Latitude": "42.4606", "Longitude": "-83.1346"}
]
