#!/bin/sh
# Starts the services the tests (and the DesktopStart jobs) use, on 127.0.0.1, under $1 (default /tmp/toad-odbc):
# PostgreSQL 15 on port 55432 and MariaDB on port 33306, each with database toadtest, user toad/toad and the test
# objects, and writes $1/odbc.ini with DSNs pgtest and mariatest. Then:
#   export ODBCINI=$1/odbc.ini TOAD_PG_DSN=pgtest TOAD_PG_USER=toad TOAD_PG_PASSWORD=toad \
#          TOAD_MARIA_DSN=mariatest TOAD_MARIA_USER=toad TOAD_MARIA_PASSWORD=toad DISPLAY=:99   (Xvfb :99 &)
set -e
D=${1:-/tmp/toad-odbc}
mkdir -p $D/pg $D/my && chown postgres $D/pg && chown mysql:mysql $D/my
su postgres -s /bin/sh -c "/usr/lib/postgresql/15/bin/initdb -D $D/pg/data -U postgres -A trust" > $D/pg/initdb.log
su postgres -s /bin/sh -c "/usr/lib/postgresql/15/bin/pg_ctl -D $D/pg/data -l $D/pg/log -o '-p 55432 -k $D/pg -c listen_addresses=127.0.0.1' start"
sleep 2
psql -h 127.0.0.1 -p 55432 -U postgres -c "create user toad password 'toad' superuser" -c "create database toadtest owner toad"
PGPASSWORD=toad psql -h 127.0.0.1 -p 55432 -U toad toadtest -c "create schema sales; create table sales.customer(id int primary key, name varchar(50) not null, city varchar(40)); create table sales.orders(id int primary key, customer_id int references sales.customer(id), amount numeric(10,2)); create index ix_orders_cust on sales.orders(customer_id); insert into sales.customer values (1,'Ann','Oslo'),(2,'Bob','Rome'); insert into sales.orders values (10,1,12.50),(11,2,7.00); create view sales.big_orders as select * from sales.orders where amount > 10; create function sales.add1(i int) returns int language sql as 'select i+1';"
mariadb-install-db --user=mysql --datadir=$D/my/data --auth-root-authentication-method=normal > $D/my/install.log 2>&1
setsid mariadbd --user=mysql --datadir=$D/my/data --socket=$D/my/sock --port=33306 --bind-address=127.0.0.1 --skip-name-resolve --pid-file=$D/my/pid --log-error=$D/my/err > /dev/null 2>&1 &
sleep 4
mariadb -S $D/my/sock -u root <<'SQL'
create user 'toad'@'%' identified by 'toad'; grant all on *.* to 'toad'@'%' with grant option;
create database toadtest; use toadtest;
create table customer(id int primary key, name varchar(50) not null, city varchar(40));
insert into customer values (1,'Ann','Oslo'),(2,'Bob','Rome');
create table orders(id int primary key, customer_id int, amount decimal(10,2), foreign key (customer_id) references customer(id));
insert into orders values (10,1,12.5);
DELIMITER //
create procedure add_order(in p_id int, in p_cust int, in p_amount decimal(10,2))
begin
  insert into orders values (p_id, p_cust, p_amount);
end //
DELIMITER ;
SQL
cat > $D/odbc.ini <<INI
[pgtest]
Driver=PostgreSQL Unicode
Servername=127.0.0.1
Port=55432
Database=toadtest
Username=toad
Password=toad

[mariatest]
Driver=MariaDB Unicode
Server=127.0.0.1
Port=33306
Database=toadtest
User=toad
Password=toad
INI
echo "services up; ODBCINI=$D/odbc.ini"
