create table Titles (title_id text primary key, title text, type text, pub_id text, price real);
insert into Titles values ('BU1001', 'Ledgers for Beginners', 'business', '0736', 14.95);
insert into Titles values ('BU2002', 'Running a Corner Shop', 'business', '0877', 22.95);
insert into Titles values ('PC3003', 'Programming the Web Tier', 'popular_comp', '1389', 29.99);
